/*
 * Runs a popup listing extra rewards after a secret copy ends, and decides on close whether to
 * move to the next secret copy or return. OPEN_EXTRA_SECRET and OPEN_EXTRA_SECRET_CONTINUE both
 * open it, but both are ignored while the IN_CITY global state is set. Otherwise they store the
 * end message and set m_bContinue to false or true respectively. Preparing the window resets the
 * view and passes it the message. Only a close-button click sets m_processOnHide, so only that
 * hide path acts on m_bContinue.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using com.bridano.v2.character;
using com.bridano.v2.copy;

namespace CyviDor
{
    public class SecretExtraMediator : BaseWindowApplicationViewMediator
        , IUIButtonWrapperEventListener
    {

        private SecretExtraView m_view = null;
        /// <summary>
        /// Body of the last accepted open notification. initData reads it for display and the hide
        /// step reads its copyid.
        /// </summary>
        private MessageCopyEndNoti m_endNoti;

        /// <summary>
        /// Selects the branch in doHideWindowInner: continue to the next secret copy when true,
        /// return when false.
        /// </summary>
        private bool m_bContinue;


        /// <summary>
        /// Set by the close click just before hiding, and cleared on show and after use, so other
        /// hides skip the continue or return logic.
        /// </summary>
        private bool m_processOnHide;

        public SecretExtraMediator()
            : base(WindowMediatorNameDefine.SECRET_EXTRA_MEDIATOR, GameFunction.SECRET_EXTRA_PF_NAME, UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true, null, 0, 0, false, false, false, false, false)
        {

        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<SecretExtraView>();


        }

        protected override void listNotificationInterestsInner(List<String> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_EXTRA_SECRET);

            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_EXTRA_SECRET_CONTINUE);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_EXTRA_SECRET))
            {
                // An open request that arrives while in the city is dropped, leaving m_endNoti and
                // m_bContinue as they were.
                bool cityflag = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);

                if (cityflag)
                {
                    return;
                }

                this.m_bContinue = false;
                m_endNoti = (MessageCopyEndNoti)notification.Body;

                GameFunction.showMediator(WindowMediatorNameDefine.SECRET_EXTRA_MEDIATOR);
                
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_EXTRA_SECRET_CONTINUE))
            {
                bool cityflag = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);

                if (cityflag)
                {
                    return;
                }

                this.m_bContinue = true;
                m_endNoti = (MessageCopyEndNoti)notification.Body;
                
                GameFunction.showMediator(WindowMediatorNameDefine.SECRET_EXTRA_MEDIATOR);

            }
         
        }

        protected override void doPrepareWindow()
        {
            // The view is reset before initData so grid items from an earlier, longer list are
            // deactivated before the new list is activated.
            this.m_view.reset();

            initData();
        }
        protected override void doShowWindowInner()
        {
            // Clears a stale flag so a hide that does not come from the close button does nothing
            // extra.
            this.m_processOnHide = false;
        }

        protected override void doHideWindowInner()
        {
            if (m_processOnHide)
            {
                m_processOnHide = false;

                if (m_bContinue)
                {
                    //继续下一层
                    sendNotification(ApplicationNotificationCenter.EXIT_BATTLE_COPY_NOTI, m_endNoti.copyid);

                    // The next secret copy is requested only when the controller reports a
                    // positive copy id; 0 or below sends the exit alone.
                    int tempSecretCopyId = AppCC.instance.copyController.getSecretCopyInfo().copyid;

                    if (tempSecretCopyId > 0)
                    {
                        sendNotification(ApplicationNotificationCenter.GOTO_THE_NEXT_SECRET_COPY);
                    }

                    // Returning here keeps the return-to-secret path below from also running after
                    // a continue.
                    return;
                }
                else
                {
                    // The city state is read again at hide time instead of reusing the check made
                    // on open.
                    bool cityflag = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY);

                    if (!cityflag)
                    {
                        SecretCopyResultMediator.processReturnSecretCopy(m_endNoti.copyid);
                    }
                }
            }


    
        }

        protected void initData()
        {
            this.m_view.setExtra(m_endNoti);

        }
        protected override void addEvent()
        {
            // Assumes doInitUIs has already bound m_view, because there is no null check here or
            // in removeEvent.
            this.m_view.m_extraCloseBtn.addListener(this);
        }

        protected override void removeEvent()
        {
            this.m_view.m_extraCloseBtn.removeListener(this);

        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            m_view = null;

        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_view.m_extraCloseBtn))
            {
                // The flag is set before hideWindow; the continue or return logic depends on
                // doHideWindowInner seeing it as true.
                m_processOnHide = true;

                this.hideWindow(false);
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
