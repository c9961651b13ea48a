/*
 * Drives the friend picker window. An OPEN_SIMPLE_FRIEND notification carries an open-type code,
 * and the window is shown only when the friend list has at least one friend the chosen mode can
 * offer. Showing the window calls the view's setFriendList, which requests online states. When
 * ONLINE_STATE_NOTI arrives, the view builds its rows and, in band mode, asks for each friend's
 * public info; CHAR_PUBLIC_INFO_NOTI results are handed back to the view. The open type is kept in
 * a field so the view can read it through getOpenType while it builds rows and handles clicks.
 */
using com.bridano.v2.social;
using PureMVC.Interfaces;
using System.Collections.Generic;
using com.bridano.v2.gang;

namespace CyviDor
{
    class FriendSimpleMediator : BaseWindowApplicationViewMediator, IUIButtonWrapperEventListener
    {
        private FriendSimpleView m_view;
        public FriendSimpleMediator()
            : base("SIMPLE_FRIEND_MEDIATOR", "FriendSimplePF")
        {
        }
        /// <summary>
        /// Open-type codes sent as the OPEN_SIMPLE_FRIEND body. The view compares against them to
        /// filter rows and to choose what a select click does.
        /// </summary>
        public static int SHIP = 1;
        public static int GANG = 2;
        public static int CAMPUS = 3;
        public static int MAIL = 4;
        public static int TEAM = 5;
        public static int FLOWER = 6;
        public static int BAND = 7;
        private bool m_bShowFlower = false;
        /// <summary>
        /// Set on each OPEN_SIMPLE_FRIEND, even when the window then stays closed, and kept after
        /// the window hides.
        /// </summary>
        private int m_openType;

        protected override void doInitUIs(UnityEngine.GameObject view)
        {
            this.m_view = view.GetComponent<FriendSimpleView>();
            // This back-reference is how the view reaches getOpenType.
            this.m_view.m_mediator = this;
        }

        public int getOpenType()
        {
            return m_openType;
        }

        protected override void listNotificationInterestsInner(List<string> listInnerNotifies)
        {
            listInnerNotifies.Add("OPEN_SIMPLE_FRIEND");
            listInnerNotifies.Add("FRIEND_INFO_NOTI");
            listInnerNotifies.Add("ONLINE_STATE_NOTI");
            listInnerNotifies.Add("CHAR_PUBLIC_INFO_NOTI");
        }


        protected override void handleNotificationInner(INotification notification)
        {
            if (notification.Name.Equals("OPEN_SIMPLE_FRIEND"))
            {
                // The body must be a boxed int; any other type makes this cast throw
                // InvalidCastException.
                m_openType = (int)notification.Body;
                List<ClientFriendInfo> list = ApplicationControllerCenter.instance.friendController.getFriendListBy(kTargetStatusType.enmTargetStatusType_Friend);
                // With no friends at all the window is not shown, and common string 831 is
                // prompted instead.
                if(list.Count == 0)
                {
                    AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(831));
                    return;
                }
                // Band and gang modes open only if some friend is not already a member, because
                // the view's createitem leaves members out. For example, three friends who are all
                // band members give the prompt and no window.
                if (m_openType == BAND)
                {
                    bool bok = false;
                    foreach (ClientFriendInfo info in list)
                    {
                        ClientGangMemberInfo gangMember = AppCC.instance.gangController.getBandMember(info.charid);
                        if(gangMember != null) continue;
                        bok = true;
                        break;
                    }
                    if(!bok)
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(831));
                        return;
                    }
                    GameFunction.showMediator("SIMPLE_FRIEND_MEDIATOR");
                }
                else if (m_openType == GANG)
                {
                    bool bok = false;
                    foreach (ClientFriendInfo info in list)
                    {
                        ClientGangMemberInfo gangMember = AppCC.instance.gangController.getGangMember(info.charid);
                        if (gangMember != null) continue;
                        bok = true;
                        break;
                    }
                    if (!bok)
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(831));
                        return;
                    }
                }
                GameFunction.showMediator("SIMPLE_FRIEND_MEDIATOR");
            }
            else if (notification.Name.Equals("FRIEND_INFO_NOTI"))
            {
                // While the window is hidden, updates are dropped; the next show calls
                // setFriendList, which asks for state again.
                if (!isWindowVisibled())
                {
                    return;
                }
                m_view.updateState();
            }
            else if (notification.Name.Equals("ONLINE_STATE_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Rows are rebuilt with the new online states before band mode requests public
                // info for each recorded friend.
                m_view.createitem();
                m_view.getBandState();
            }
            else if (notification.Name.Equals("CHAR_PUBLIC_INFO_NOTI"))
            {
                if (!isWindowVisibled())
                {
                    return;
                }
                // Public info is only used to fill band rows, so it is ignored in every other
                // mode.
                if (m_openType != BAND)
                {
                    return;
                }
                GetCharVO vo = notification.Body as GetCharVO;
                m_view.setBandState(vo);
            }
        }

        protected override void doShowWindowInner()
        {
            this.initData();
        }
       
        protected void initData()
        {
            m_view.setFriendList();
        }

        protected override void addEvent()
        {
            // The close button's listener is added here and removed in removeEvent, so the two
            // must stay paired.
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
            // Cleared after the base teardown, so a later show needs doInitUIs to set it again.
            this.m_view = null;
        }
        #region IUIButtonWrapperEventListener 成员

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Only the close button is registered with this listener, and it just hides the
            // window.
            if (wrapper == this.m_view.m_btnClose)
            {
                this.hideWindow();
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
