/*
 * Shows the team window in one of two modes, elite copy or secret copy. SHOW_TEAM_ELITE_MAIN and
 * SHOW_TEAM_SECRET set m_type, then either open the window or rebuild it if it is already visible.
 * Showing the window also calls initData, which resets the view and shows the wrapper for m_type.
 * CHAR_NUM_VALUE_CHANGE and SET_TEAM_SECRET_BEI_END update only the secret wrapper, and only while
 * it is visible in secret mode. Both wrappers' close buttons lead to one handler, which hides the
 * window.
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
    public class TeamWindowMediator : BaseWindowApplicationViewMediator
        , IUIButtonWrapperEventListener
    {
        private TeamWindowView m_view = null;

        /// <summary>
        /// Holds TeamWindowView.COPY or TeamWindowView.SECRET. It is 0 until the first open
        /// notification, and with 0 showWrapper selects no panel.
        /// </summary>
        private int m_type = 0;

        public TeamWindowMediator()
            : base("TEAM_WINDOW_MEDIATOR", GameFunction.TEAM_WINDOW_PF_NAME, UIWidget.Pivot.Center, CommonEnumDefine.WindowLayerIndex.Popup, -1, true)
        {

        }

        protected override void doInitUIs(GameObject view)
        {
            m_view = view.GetComponent<TeamWindowView>();
            // Gives the view a back-reference to this mediator; the view clears it on dispose.
            m_view.setMediator(this);
        }

        protected override void listNotificationInterestsInner(System.Collections.Generic.List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_TEAM_ELITE_MAIN);
            listInnerNotifies.Add(ApplicationNotificationCenter.SHOW_TEAM_SECRET);

            listInnerNotifies.Add(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE);
           
            listInnerNotifies.Add(ApplicationNotificationCenter.SET_TEAM_SECRET_BEI_END);


        }

        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.SHOW_TEAM_ELITE_MAIN))
            {
                // m_type is set before the show request so the initData called from
                // doShowWindowInner sees the new mode.
                m_type = TeamWindowView.COPY;

                //打开队伍
                if (!this.isWindowVisibled())
                {
                    GameFunction.showMediators(WindowMediatorNameDefine.TEAM_WINDOW_MEDIATOR);
                }
                else
                {
                    this.initData();
                }
            }
            else if(notification.Name.Equals(ApplicationNotificationCenter.SHOW_TEAM_SECRET))
            {
                m_type = TeamWindowView.SECRET;

                //打开队伍
                if (!this.isWindowVisibled())
                {
                    GameFunction.showMediators(WindowMediatorNameDefine.TEAM_WINDOW_MEDIATOR);
                }
                else
                {
                    this.initData();
                }
            }
            
            else if(notification.Name.Equals(ApplicationNotificationCenter.CHAR_NUM_VALUE_CHANGE))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                // Cost updates apply only in secret mode; in copy mode the change is ignored.
                if (m_type == TeamWindowView.SECRET)
                {
                    this.m_view.m_secretWrapper.updateCost();
                }
            }
            
            else if (notification.Name.Equals(ApplicationNotificationCenter.SET_TEAM_SECRET_BEI_END))
            {
                if (!isWindowVisibled())
                {
                    return;
                }

                if (m_type == TeamWindowView.SECRET)
                {
                    this.m_view.m_secretWrapper.setBeiState();
                }
            }
            
        }

        protected override void doPrepareWindow()
        {
            // The view is reset here, and initData resets it again on show before choosing a
            // panel.
            m_view.reset();
        }
        protected override void doShowWindowInner()
        {
            
           

            this.initData();
        }
        protected override void doHideWindowInner()
        {

        }
        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();

            m_view = null;
        }

        protected  void initData()
        {
            // Reset runs before showWrapper, so switching modes starts with both panels hidden and
            // the secret panel reset.
            this.m_view.reset();
            this.m_view.showWrapper(m_type);
        }
        protected override void addEvent()
        {

            // Both panels' close buttons are registered whatever the mode, so either one reaches
            // the click handler.
            this.m_view.m_secretWrapper.m_btnClose.addListener(this);

            this.m_view.m_copyWrapper.m_btnClose.addListener(this);

        }

        protected override void removeEvent()
        {
            this.m_view.m_secretWrapper.m_btnClose.removeListener(this);

            this.m_view.m_copyWrapper.m_btnClose.removeListener(this);

        }
        
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // No wrapper check is made; any registered close button hides the window.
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
