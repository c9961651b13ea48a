/*
 * Drives the prompt window that answers an incoming PK invite. A SHOW_ANSWER_INVITE_PK
 * notification carries the inviter's char id, which is stored and the window is shown. When the
 * window is prepared, that id is handed to AnswerPkView.setDetails. INVITE_PK_CD_COUNTDOWN
 * notifications feed the refuse-button countdown while the window is visible. Button clicks are
 * handled by the view itself, not here.
 */
namespace CyviDor
{
    using com.bridano.v2.copy;
    using com.bridano.v2.shop;
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class AnswerPkMediator : BasePromptApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private AnswerPkView m_view;
        protected int m_charid;

        /// <summary>
        /// The first argument is the name that GameFunction.showMediator and hideMediator use in
        /// this mediator and in AnswerPkView, so those strings must match it.
        /// </summary>
        public AnswerPkMediator() : base("PK_ANSWER_MEDIATOR", "AnswerPkPF", CommonEnumDefine.PromptLevel.Up, -1, false, false, false, false)
        {
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<AnswerPkView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("SHOW_ANSWER_INVITE_PK");
            listInnerNotifies.Add("INVITE_PK_CD_COUNTDOWN");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("SHOW_ANSWER_INVITE_PK"))
            {
                // The id is stored before showMediator because initData later reads m_charid to
                // fill the view.
                this.m_charid = (int) notification.Body;
                GameFunction.showMediator("PK_ANSWER_MEDIATOR");
            }
            else if (notification.Name.Equals("INVITE_PK_CD_COUNTDOWN"))
            {
                // Countdown ticks that arrive while the window is hidden are dropped, and
                // doDestroyWindowInner may already have cleared m_view.
                if (!this.isWindowVisibled())
                {
                    return;
                }
                // Here the body is a MessageInvitePKNoti, not the int id used by
                // SHOW_ANSWER_INVITE_PK, and only its cdtime is used.
                MessageInvitePKNoti body = (MessageInvitePKNoti) notification.Body;
                this.m_view.setLeftSecs(body.cdtime);
            }
        }

        protected override void doPrepareWindow()
        {
            this.initData();
        }

        protected override void doShowWindowInner()
        {
        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            // Clearing the reference after base cleanup stops later notifications from reaching a
            // destroyed view.
            this.m_view = null;
        }

        protected override void doHideWindowInner()
        {
        }

        protected void initData()
        {
            this.m_view.setDetails(this.m_charid);
        }

        protected override void addEvent()
        {
        }

        protected override void removeEvent()
        {
        }

        /// <summary>
        /// Clicks land in AnswerPkView, which registers itself on its own buttons, so these
        /// handlers are empty.
        /// </summary>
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
