/*
 * Mediator for a popup window that shows one of the player's buffs. OPEN_BUFF_BY_BUFFID looks the
 * buff up in the player controller. If the window is hidden, it is shown and its show path calls
 * initData. If the window is already open, initData refreshes it in place. The close button hides
 * the window. The delete button sends DELETE_ROLE_BUFF_DO with the buff id, then hides. Hiding
 * stops the view's countdown timer.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.buff;

namespace CyviDor
{
    public class BuffDetailsMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// The buff most recently found by id, read by initData and the delete button.
        /// </summary>
        protected ClientBuffInfo m_buffInfo;
        private BuffDetailsView m_view;
        public BuffDetailsMediator() :
            base("BUFF_DETAILS_MEDIATOR", "BuffDetailsPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<BuffDetailsView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_BUFF_BY_BUFFID");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_BUFF_BY_BUFFID"))
            {
                // The notification body must be a boxed int; the cast throws otherwise.
                int buffId = (int)notification.Body;
                this.m_buffInfo = AppCC.instance.myPlayerController.getBuff(buffId);
                // An unknown buff id is ignored and the previous buff stays stored.
                if(m_buffInfo == null)
                {
                    return;
                }
                if (!isWindowVisibled())
                {
                    GameFunction.showMediator("BUFF_DETAILS_MEDIATOR");
                }
                else
                {
                    initData();
                }
            }
        }

        protected override void doPrepareWindow()
        {
        }

        protected override void doShowWindowInner()
        {
            initData();
        }

        protected override void doHideWindowInner()
        {
            // Stops the countdown so it does not keep ticking while the window is hidden.
            this.m_view.stopTimer();
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            this.m_view = null;
        }

        protected void initData()
        {
            this.m_view.setDetails(this.m_buffInfo);
        }

        protected override void addEvent()
        {
            this.m_view.m_btnClose.addListener(this);
            this.m_view.m_btnDel.addListener(this);
        }

        protected override void removeEvent()
        {
            // Mirrors addEvent so the same two buttons stop calling back.
            this.m_view.m_btnClose.removeListener(this);
            this.m_view.m_btnDel.removeListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                hideWindow(false);
            }
            else if (wrapper.Equals(this.m_view.m_btnDel))
            {
                // Deletion is requested by notification; the window closes without waiting for a
                // reply.
                this.SendNotification("DELETE_ROLE_BUFF_DO", this.m_buffInfo.buffid);
                hideWindow(false);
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
