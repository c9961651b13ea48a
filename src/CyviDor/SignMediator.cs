/*
 * Drives the sign-in popup. OPEN_SIGN opens the window, or if it is already visible, resets the
 * view and refreshes it in place. SIGN_INFO_NOTI and CHAR_NUM_VALUE_CHANGE only refresh the day
 * wrapper's state, and only while the window is visible. A click from the registered close button
 * hides the window. On hide, a guide trigger is sent if the IS_SIGN_SHOW global state is still
 * false, and then the state is set true. Destroying the window also asks updater to dispose
 * dynamic textures of type 2.
 */
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using CyviDor;
using com.bridano.v2.skill;
using com.bridano.v2.character;
using com.bridano.v2.chat;

namespace CyviDor
{
    public class SignMediator : BaseWindowApplicationViewMediator
        , IUIButtonWrapperEventListener
    {
        private SignView m_view = null;
        public static List<string> m_popImages = new List<string>();

        public SignMediator()
            : base("SIGN_MEDIATOR", "SignPF", UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true)
        {

        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<SignView>();

        }

        protected override void listNotificationInterestsInner(System.Collections.Generic.List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.OPEN_SIGN);
            listInnerNotifies.Add(ApplicationNotificationCenter.SIGN_INFO_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
            listInnerNotifies.Add(ApplicationNotificationCenter.RE_SIGN_DO);
        }

        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.OPEN_SIGN))
            {
                // When already visible, the same reset and initData steps that doPrepareWindow
                // runs are applied directly instead of showing again.
                if (!this.isWindowVisibled())
                {
                    GameFunction.showMediator(WindowMediatorNameDefine.SIGN_MEDIATOR);
                }
                else
                {
                    this.m_view.reset();

                    this.initData();
                }
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }

                this.m_view.m_signWrapper.updateState();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.RE_SIGN_DO))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }

                int day = AppCC.instance.friendController.getResignDay();
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.SIGN_INFO_NOTI))
            {
                if (!this.isWindowVisibled())
                {
                    return;
                }

                this.m_view.m_signWrapper.updateState();
            }
        }

        protected override void doPrepareWindow()
        {
            this.m_view.reset();

            this.initData();
        }
        protected override void doShowWindowInner()
        {

        }
        protected override void doHideWindowInner()
        {

            bool isSignShow = GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IS_SIGN_SHOW);
            
            // The guide trigger fires only on a hide that happens while IS_SIGN_SHOW is false.
            if (!isSignShow)
            {
                sendNotification(ApplicationNotificationCenter.GUIDE_TRIGGER_TYPE_FIRST_ENTER_SCENE_1);
            }

            // Set after the check, so later hides see true and skip the trigger.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.IS_SIGN_SHOW, true);

        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            m_view = null;

            updater.GetInstance().DisposeDynamicTextureByType(2);
        }

        protected void initData()
        {
            m_view.m_signWrapper.updateState();


        }
        protected override void addEvent()
        {
            // Only the close button is registered, which is why the click handler hides without
            // checking which wrapper fired.
            this.m_view.m_signWrapper.m_btnClose.addListener(this);
        }

        protected override void removeEvent()
        {
            this.m_view.m_signWrapper.m_btnClose.removeListener(this);

        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Any click routed here closes the window, because the close button is the only
            // registered source.
            this.hideWindow(false);
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }

    }
}
