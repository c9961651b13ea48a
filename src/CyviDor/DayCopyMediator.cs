/*
 * Mediates the full-screen daily copy window, whose view is the DayCopyView on the "DayCopyPF"
 * prefab. OPEN_DAY_COPY stores the copy type from the notification body and shows this mediator;
 * the coin and stone aliases re-send OPEN_DAY_COPY with 4 and 3. On show, initData fills the view
 * for the stored type and GET_DAY_COPY_DO is sent. Later limit, cooldown, rank, score and
 * character-value notifications refresh the view only while the window is visible. A fight click
 * records the stage id, and the view reads it back through getLastFightCopy the next time it
 * builds its list.
 */
namespace CyviDor
{
    using com.bridano.v2.copy;
    using com.bridano.v2.enm;
    using com.bridano.v2.social;
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class DayCopyMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private DayCopyView m_view;
        private int m_copyType;
        private int m_lastFightCopyID;

        /// <summary>
        /// "DAY_COPY_MEDIATOR" is the same name that the OPEN_DAY_COPY handler passes to
        /// showMediator.
        /// </summary>
        public DayCopyMediator() : base("DAY_COPY_MEDIATOR", "DayCopyPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, true, 0.3f, false, true, false)
        {
        }

        protected override void addEvent()
        {
            this.m_view.m_btnClose.addListener(this);
            this.m_view.m_btnFight.addListener(this);
        }

        /// <summary>
        /// DayCopyView.setCopyList uses this to select the stage fought last. It is 0 until the
        /// first fight click.
        /// </summary>
        public int getLastFightCopy()
        {
            return this.m_lastFightCopyID;
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_DAY_COPY"))
            {
                // The type is stored before the show call, so doShowWindowInner → initData →
                // setCopyList builds the list for this type.
                this.m_copyType = IntUtils.toInt(notification.Body);
                GameFunction.showMediator("DAY_COPY_MEDIATOR");
            }
            else if (notification.Name.Equals("OPEN_DAY_COPY_COIN"))
            {
                this.SendNotification("OPEN_DAY_COPY", 4);
            }
            else if (notification.Name.Equals("OPEN_DAY_COPY_STONE"))
            {
                this.SendNotification("OPEN_DAY_COPY", 3);
            }
            else if (notification.Name.Equals("OPEN_DAY_COPY_3"))
            {
                this.SendNotification("OPEN_DAY_COPY", 0x15);
            }
            else if (notification.Name.Equals("CHAR_NUM_VALUE_CHANGE"))
            {
                // These guards skip updates while the window is hidden, because doHideWindowInner
                // has reset the view. Both DAY_LIMIT_NOTI and CD_INFO_NOTI re-run setBtnState.
                if (!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.updateMyPoint();
            }
            else if (notification.Name.Equals("DAY_LIMIT_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.setBtnState();
            }
            else if (notification.Name.Equals("RANK_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // The body is cast directly, so RANK_NOTI must carry a MessageRankNoti, such as
                // the reply to the GET_RANK_DO that the view sends when a stage is selected.
                this.m_view.setTopRank((MessageRankNoti) notification.Body);
            }
            else if (notification.Name.Equals("CD_INFO_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.setBtnState();
            }
            else if (notification.Name.Equals("DAY_COPY_NOTI"))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }
                this.m_view.setTopScore();
            }
        }

        /// <summary>
        /// Fills the view for m_copyType; setCopyList also selects a stage and shows its details.
        /// </summary>
        protected void initData()
        {
            this.m_view.updateMyPoint();
            this.m_view.setCopyList(this.m_copyType);
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        protected override void doHideWindowInner()
        {
            // Resetting on hide, and again in doPrepareWindow, clears rows and texts left from the
            // previous type before the next show.
            this.m_view.reset();
        }

        protected override void doInitUIs(GameObject view)
        {
            // The back-reference is required: DayCopyView.setCopyList calls
            // m_mediator.getLastFightCopy.
            this.m_view = view.GetComponent<DayCopyView>();
            this.m_view.m_mediator = this;
        }

        protected override void doPrepareWindow()
        {
            this.m_view.reset();
        }

        protected override void doShowWindowInner()
        {
            this.initData();
            this.SendNotification("GET_DAY_COPY_DO");
        }

        /// <summary>
        /// Only the names added here reach handleNotificationInner.
        /// </summary>
        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_DAY_COPY");
            listInnerNotifies.Add("OPEN_DAY_COPY_COIN");
            listInnerNotifies.Add("OPEN_DAY_COPY_STONE");
            listInnerNotifies.Add("DAY_LIMIT_NOTI");
            listInnerNotifies.Add("CD_INFO_NOTI");
            listInnerNotifies.Add("DAY_COPY_NOTI");
            listInnerNotifies.Add("CHAR_NUM_VALUE_CHANGE");
            listInnerNotifies.Add("RANK_NOTI");
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                this.hideWindow(false);
            }
            else if (wrapper.Equals(this.m_view.m_btnFight))
            {
                // The fight button's param is the CopyConfigData that DayCopyView.setDetails
                // assigned. Its id is recorded before the enter request goes out.
                CopyConfigData data = (CopyConfigData) wrapper.getParam();
                this.m_lastFightCopyID = data.getId();
                ApplicationFacade.getInstance().SendNotification("ENTER_SINGLE_COPY_DO", data.getID());
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        protected override void removeEvent()
        {
            // Mirrors addEvent on the same two buttons.
            this.m_view.m_btnClose.removeListener(this);
            this.m_view.m_btnFight.removeListener(this);
        }
    }
}
