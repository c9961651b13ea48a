/*
 * Runs the full-screen mail window. It binds MailView when the UI is built, fills the mail list
 * while the window is prepared, and on show plays one of two tweens, depending on whether the mail
 * box is empty. While visible, it reacts to MAIL_NOTI and READ_MAIL_END by refreshing the list,
 * and plays the empty-box tween once nothing is left. The close button is the only control it
 * listens to: the listener is added in addEvent, removed in removeEvent, and a click hides the
 * window.
 */
namespace CyviDor {
    using com.bridano.v2.mail;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Mediator for the full-screen mail window.
    /// </summary>
    public class MailMediator : BaseFullScreenApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private MailView m_view;

        /// <summary>
        /// "MailPF" is also the tween-queue name passed to every playTweenerQueue call below, so
        /// renaming it means changing those calls too.
        /// </summary>
        public MailMediator() : base("MAIL_MEDIATOR", "MailPF", CommonEnumDefine.WindowLayerIndex.FullScreen, -1, true, 0.3f, false, false, false)
        {
        }

        protected override void addEvent()
        {
            // m_view must already be set by doInitUIs, or this line throws a null reference.
            this.m_view.m_btnClose.addListener(this);
        }

        protected override void doInitUIs(GameObject view)
        {
            this.m_view = view.GetComponent<MailView>();
        }

        /// <summary>
        /// The list is filled while the window is prepared; the tween for an empty or non-empty box
        /// is chosen in initData when it is shown.
        /// </summary>
        protected override void doPrepareWindow()
        {
            this.m_view.reset();
            this.m_view.refreshMailList();
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }

        protected override void doHideWindowInner()
        {
        }

        protected override void handleNotificationInner(PureMVC.Interfaces.INotification notification)
        {
            if (notification.Name.Equals("MAIL_NOTI") || notification.Name.Equals("READ_MAIL_END"))
            {
                // Plays tween 4 when a refresh leaves the box empty, for example after the last
                // mail is read.
                if (this.isWindowVisibled())
                {
                    this.m_view.refreshMailList();
                    List<ClientMailInfo> mailBoxList = ApplicationControllerCenter.instance.mailController.getMailBoxList();
                    if (mailBoxList.Count == 0)
                    {
                        UITweenerWrapperManager.instance.playTweenerQueue("MailPF", 4, null, false, null, null, false, false);
                    }
                }
            }
        }

        protected void initData()
        {
            // Tween 3 for an empty box, tween 2 otherwise.
            List<ClientMailInfo> mailBoxList = ApplicationControllerCenter.instance.mailController.getMailBoxList();
            if (mailBoxList.Count == 0)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("MailPF", 3, null, false, null, null, false, false);
            }
            else
            {
                UITweenerWrapperManager.instance.playTweenerQueue("MailPF", 2, null, false, null, null, false, false);
            }
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("MAIL_NOTI");
            listInnerNotifies.Add("READ_MAIL_END");
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only the close button is handled; clicks from any other wrapper do nothing.
            if (wrapper.Equals(this.m_view.m_btnClose))
            {
                base.hideWindow(false);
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
            this.m_view.m_btnClose.removeListener(this);
        }
    }
}
