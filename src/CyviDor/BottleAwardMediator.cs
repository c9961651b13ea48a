/*
 * Drives the opened-bottle reward window from two notifications. An open-bottle notification
 * either shows a prompt, when the bottle id is zero or below, or stores the message and shows this
 * mediator. Preparing the window then runs initData, which feeds that stored message to the view.
 * A friend-info notification only refreshes the sender's head icon, and only while the window is
 * visible. The view component is taken from the window GameObject at UI init and dropped again on
 * destroy.
 */
using System.Collections.Generic;
using PureMVC.Interfaces;
using com.bridano.v2.social;

namespace CyviDor
{
    class BottleAwardMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        /// <summary>
        /// Set in doInitUIs from the window GameObject and cleared in doDestroyWindowInner, so it
        /// is null outside that span.
        /// </summary>
        private BottleAwardView m_view = null;
        /// <summary>
        /// Message from the last valid open-bottle notification, later read by initData when the
        /// window is prepared.
        /// </summary>
        private MessageOpenBottleNoti m_msg;

        public BottleAwardMediator() : base("BOTTLE_AWARD_MEDIATOR", "BottleAwardPF")
        { }

        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            m_view = view.GetComponent<BottleAwardView>();
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_BOTTLE_INFO_NOTI");
            listInnerNotifies.Add("FRIEND_INFO_NOTI");
        }

        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_BOTTLE_INFO_NOTI"))
            {
                // Stored before showMediator so that doPrepareWindow, through initData, reads this
                // message rather than the previous one.
                m_msg = (MessageOpenBottleNoti)notification.Body;

                // A bottle id of zero or below opens nothing: the prompt is shown instead and the
                // window stays closed.
                if (m_msg.bottleID <= 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(725), true, PromptDefine.AudioStyle.Common);
                    return;
                }

                GameFunction.showMediator("BOTTLE_AWARD_MEDIATOR");

            }
            else if (notification.Name.Equals("FRIEND_INFO_NOTI"))
            {
                // A hidden window is skipped, because the next prepare calls setAwardInfo, which
                // refreshes the friend state anyway.
                if (!isWindowVisibled())
                    return;
                m_view.updateFriendState();
            }
        }

        protected override void doPrepareWindow()
        {
            initData();
        }

        protected override void doShowWindowInner()
        { }



        protected void initData()
        {
            // Slots are cleared before setAwardInfo hooks new items, so slots past the new item
            // count stay empty instead of showing the last bottle's rewards.
            m_view.reset();
            m_view.updateLimit();
            m_view.setAwardInfo(m_msg);
        }
        #region IMediator Members

        protected override void addEvent()
        { }

        protected override void removeEvent()
        { }

        protected override void doHideWindowInner()
        {

        }

        protected override void doDestroyWindowInner()
        {
            base.doDestroyWindowInner();
            m_view = null;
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

        #endregion
    }


}
