/*
 * Mediator for the single-score invite popup: it loads the "SingleInvitePF" window, centred on the
 * popup layer, and binds its SingleInviteView. It reacts to team join, team exit, back-online and
 * score-settlement notifications, and each handler ignores its notification while the window is
 * hidden. Preparing the window resets the view and puts it in the ready state. Both preparing and
 * hiding store the player's current single score, or 0 when there is none, as the
 * SINGLE_SCORE_OLD_SCORE global state.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.pkmatch;

namespace CyviDor
{

    public class SingleInviteMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private SingleInviteView m_view = null;

        public SingleInviteMediator()
            : base(WindowMediatorNameDefine.SINGLE_INVITE_MEDIATOR, "SingleInvitePF", UIWidget.Pivot.Center,
            CommonEnumDefine.WindowLayerIndex.Popup)
        {
        }


        /// <summary>
        /// m_view is bound only here and cleared in doDestroyWindowInner; each handler below checks
        /// isWindowVisibled before using it.
        /// </summary>
        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            m_view = view.GetComponent<SingleInviteView>();
        }

        #region 监听

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add(ApplicationNotificationCenter.OTHER_JOIN_TEAM_NOTI);
            listInnerNotifies.Add(ApplicationNotificationCenter.EXIT_TEAM_NOTI);

            listInnerNotifies.Add(ApplicationNotificationCenter.BACK_ONLINE_NOTI);

            listInnerNotifies.Add(ApplicationNotificationCenter.PK_SCORE_JIE_SUAN);
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals(ApplicationNotificationCenter.OTHER_JOIN_TEAM_NOTI))
            {
                if (!isWindowVisibled())
                    return;

                // Another member joining moves the view from its ready state to its fight state.
                m_view.setFight();

            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.BACK_ONLINE_NOTI))
            {
                if (!isWindowVisibled())
                    return;

                this.hideWindow(false);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.EXIT_TEAM_NOTI))
            {
                if (!isWindowVisibled())
                    return;

                hideWindow(false);
            }
            else if (notification.Name.Equals(ApplicationNotificationCenter.PK_SCORE_JIE_SUAN))
            {
                if (!isWindowVisibled())
                    return;

                // Score settlement shows guide prompt 2406, sends START_SINGLE_SCORE_DO with false
                // and then hides this popup.
                AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(2406), true);

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.START_SINGLE_SCORE_DO,false);
                GameFunction.hideMediator(WindowMediatorNameDefine.SINGLE_INVITE_MEDIATOR);
            }
        }
        #endregion

        protected override void doPrepareWindow()
        {
            m_view.reset();
            initData();

            int oldscore = 0;
            ClientSinglePKScorePlayerInfo helper = PkMatchProxy.getMySingleScoreInfoHelper();
            if (helper != null)
            {
                oldscore = helper.score;
            }
            // The score is recorded on open and again on hide, so the stored old score matches the
            // player's score at whichever of those two points came last.
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SINGLE_SCORE_OLD_SCORE, oldscore);
        }

        protected override void doShowWindowInner()
        {
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
        }

        protected override void doHideWindowInner()
        {
            // The view's timer is stopped and its events removed before the score is stored again.
            m_view.m_timer.Stop();
            m_view.removeEvent();

            int oldscore = 0;
            ClientSinglePKScorePlayerInfo helper = PkMatchProxy.getMySingleScoreInfoHelper();
            if (helper != null)
            {
                oldscore = helper.score;
            }
            GlobalStateCenter.getInstance().setGlobalState(GlobalStateCenter.StateType.SINGLE_SCORE_OLD_SCORE, oldscore);
        }

        protected void initData()
        {
            m_view.setReady();
        }

        protected override void addEvent()
        {
        }

        protected override void removeEvent()
        {
            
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
    }
}
