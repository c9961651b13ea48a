/*
 * Runs a social panel with four collapsible tabs (friends, recent contacts, blacklist, nearby
 * players) and a private-chat pane for one selected character. A tab click goes through
 * onUIButtonWrapperClick to selectTabBtn, which highlights the tab, moves the tabs below it down,
 * and points m_scrollView and m_grid at that tab's list. It then either requests online states
 * through getOnlineState or, for recent contacts, sends a notification. setFriendList rebuilds the
 * open list from the friend controller, reusing grid rows and creating more as needed, then
 * reselects the current character or the top row. Choosing a row stores m_curSelectCharID and
 * loads that character's messages into chat rows that initCreate must already have made.
 */
using com.bridano.v2.character;
using com.bridano.v2.chat;
using com.bridano.v2.gang;
using com.bridano.v2.social;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Listens to its own buttons and to the popup menu it opens. Clicks are routed by the
    /// buttonKey strings set in onInitWrapper, initCreate, createitem and setFriendList ("funBtn",
    /// "friend", "look") and by comparing against specific button instances.
    /// </summary>
    class FriendView : UIWindowWrapper, IUIButtonWrapperEventListener, IPopupEventListener
    {
        public UIWrapper m_scrollContainer;
        /// <summary>
        /// View of whichever list tab is open. It is assigned only in setPosition, so it stays null
        /// until a friend, recent or blacklist tab is first opened, and it keeps its last value
        /// while the nearby tab is open.
        /// </summary>
        protected UIScrollViewWrapper m_scrollView;
        /// <summary>
        /// Grid paired with m_scrollView and set at the same time. resetList, setCheckFriend,
        /// refreshNewMsgState, createitem and the list-building part of setFriendList all act on
        /// this grid.
        /// </summary>
        protected UIScrollItemGridWrapper m_grid;

        public UIScrollViewWrapper m_scrollViewFriend;
        public UIScrollItemGridWrapper m_gridFriend;

        public UIScrollViewWrapper m_scrollViewBlack;
        public UIScrollItemGridWrapper m_gridBlack;

        public UIScrollViewWrapper m_scrollViewRecent;
        public UIScrollItemGridWrapper m_gridRecent;
        public UIImageButtonWrapper m_btnClose;
        public UIButtonWrapper m_toggleFriend;
        public UIButtonWrapper m_toggleBlack;
        public UIButtonWrapper m_toggleRecent;
        public UIButtonWrapper m_toggleNear;

        //chat
        public UIWrapper m_chatContainer;
        public FriendItemWrapper m_firendItemWrapper;
        
		//附近的人信息
		public UIWrapper m_nearContainer;
		public UIScrollViewWrapper m_nearScrollView;
		public UIScrollItemGridWrapper m_nearGrid;
		protected List<NearItemWrapper> m_nearList;

		public UIImageButtonWrapper m_btnRefresh;

		public TextFieldWrapper m_friendTxt;
		public TextFieldWrapper m_gangTxt;
		public TextFieldWrapper m_noneFriendTxt;

        
        public UIImageButtonWrapper m_btnLook;
        public UIImageButtonWrapper m_btnDelFriend;
        public UIImageButtonWrapper m_btnSend;
        public UITextInputWrapper m_chatInputWrapper;

		public TextFieldWrapper m_noFriendTxt;
        /// <summary>
        /// Extra gap added to the friend view's height in onInitWrapper to get m_ScrollHeight,
        /// which is how far the tabs below an open list are moved.
        /// </summary>
        public int offsetY = 5;
        protected List<MessageChat> m_chatList;

        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Chat rows created once in initCreate. setChatDate fills them by index, so their count
        /// caps how many messages can be shown.
        /// </summary>
        protected List<FriendChatTemplete> m_mySelectList;
        /// <summary>
        /// Number of chat rows initCreate makes and the cap setChatDate applies: only the first 80
        /// messages returned by getChatMsg are displayed.
        /// </summary>
        public const int MAX_CHAT_NUM = 80;

        public UIImageButtonWrapper m_btnLog;

        /// <summary>
        /// Open tab, using the same values as the toggle params: 1 friends, 2 blacklist, 0 recent,
        /// -1 nearby.
        /// </summary>
        protected int m_curTab = 1;
        /// <summary>
        /// Distance the tabs below an open list move down. For example, a friend view height of 300
        /// with offsetY 5 gives 305.
        /// </summary>
        protected int m_ScrollHeight;
        /// <summary>
        /// Resting y positions captured in onInitWrapper, so setPosition always works from the
        /// unshifted layout and not from positions it has already moved.
        /// </summary>
        protected float m_oriRecY;
        protected float m_oriBlackY;
        protected float m_oriNearY;
        protected float m_oriScrollViewY;
        [HideInInspector]
        public int m_curSelectCharID;

        #region 继承自UIWindow的方法
        /// <summary>
        /// Calls the base dispose first, then releases each wrapper through UIWrapperHelper and
        /// clears its field. The caller's destroy flag is passed on to every release call.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_toggleFriend, false, destroy);
            m_toggleFriend = null;
            UIWrapperHelper.instance.dispose(m_toggleBlack, false, destroy);
            m_toggleBlack = null;
            UIWrapperHelper.instance.dispose(m_toggleRecent, false, destroy);
            m_toggleRecent = null;
            UIWrapperHelper.instance.dispose(m_toggleNear, false, destroy);
            m_toggleNear = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose<FriendChatTemplete>(m_mySelectList, false, destroy);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_scrollContainer, false, destroy);
            m_scrollContainer = null;
            UIWrapperHelper.instance.dispose(m_scrollView, false, destroy);
            m_scrollView = null;
            UIWrapperHelper.instance.dispose(m_grid, false, destroy);
            m_grid = null;
            UIWrapperHelper.instance.dispose(m_scrollViewFriend, false, destroy);
            m_scrollViewFriend = null;
            UIWrapperHelper.instance.dispose(m_gridFriend, false, destroy);
            m_gridFriend = null;
            UIWrapperHelper.instance.dispose(m_scrollViewBlack, false, destroy);
            m_scrollViewBlack = null;
            UIWrapperHelper.instance.dispose(m_gridBlack, false, destroy);
            m_gridBlack = null;
            UIWrapperHelper.instance.dispose(m_scrollViewRecent, false, destroy);
            m_scrollViewRecent = null;
            UIWrapperHelper.instance.dispose(m_gridRecent, false, destroy);
			m_gridRecent = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_toggleFriend, false, destroy);
            m_toggleFriend = null;
            UIWrapperHelper.instance.dispose(m_toggleBlack, false, destroy);
            m_toggleBlack = null;
            UIWrapperHelper.instance.dispose(m_toggleRecent, false, destroy);
            m_toggleRecent = null;
            UIWrapperHelper.instance.dispose(m_chatContainer, false, destroy);
            m_chatContainer = null;
            UIWrapperHelper.instance.dispose(m_firendItemWrapper, false, destroy);
            m_firendItemWrapper = null;
            UIWrapperHelper.instance.dispose(m_btnLook, false, destroy);
            m_btnLook = null;
            UIWrapperHelper.instance.dispose(m_btnSend, false, destroy);
            m_btnSend = null;
            UIWrapperHelper.instance.dispose(m_chatInputWrapper, false, destroy);
            m_chatInputWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Routes tab, refresh, log and look clicks to onUIButtonWrapperClick. Row buttons are
            // registered later, in initCreate, createitem and setFriendList.
            m_toggleFriend.addListener(this);
            m_toggleBlack.addListener(this);
            m_toggleRecent.addListener(this);
            m_toggleNear.addListener(this);
			m_btnRefresh.addListener(this);
            m_btnLog.addListener(this);
            // Notice dots start hidden. setToggleNewMsg and setLogState show them later when there
            // is something new.
            m_toggleBlack.m_noticeSP.hide();
            m_toggleRecent.m_noticeSP.hide();
            m_toggleFriend.m_noticeSP.hide();
            m_toggleNear.m_noticeSP.hide();
            m_btnLook.addListener(this);

            // Tab params double as tab ids. onUIButtonWrapperClick casts getParam to int and
            // passes it to selectTabBtn, whose branches, like setCheck's, test these exact values.
            m_toggleFriend.setParam(1);
            m_toggleBlack.setParam(2);
            m_toggleRecent.setParam(0);
            m_toggleNear.setParam(-1);

            // A shared key sends all four tabs to the first branch of onUIButtonWrapperClick,
            // which comes before any instance comparison.
            m_toggleFriend.buttonKey = "funBtn";
            m_toggleBlack.buttonKey = "funBtn";
            m_toggleRecent.buttonKey = "funBtn";
            m_toggleNear.buttonKey = "funBtn";
            m_toggleFriend.text = LanguageConfig.instance.getCommonString(176);
            // Computed once from the friend view alone, so opening the recent or blacklist list
            // shifts the lower tabs by this same amount.
            m_ScrollHeight = this.m_scrollViewFriend.height + offsetY;
			m_nearList = new List<NearItemWrapper>();
            // Read before any tab has opened, so these hold the unshifted layout that setPosition
            // works from.
            m_oriRecY = m_toggleRecent.y;
            m_oriBlackY = m_toggleBlack.y;
            m_oriNearY = m_toggleNear.y;
            m_oriScrollViewY = this.m_scrollContainer.y;
            // Caps a typed chat message at 30 characters.
            this.m_chatInputWrapper.characterLimit = 30;
        }
        #endregion

        /// <summary>
        /// Pre-creates and activates 80 chat rows and 10 rows in each of the friend, blacklist and
        /// recent grids. It returns at once once m_mySelectList exists, so repeated calls add no
        /// rows. The list rows are registered with this view under key "friend", so their clicks
        /// reach the row branch of onUIButtonWrapperClick.
        /// </summary>
        public void initCreate()
        {
            if(m_mySelectList != null)
                return;
            m_mySelectList = new List<FriendChatTemplete>();

            for (int i = 0; i < MAX_CHAT_NUM; i++)
            {
                FriendChatTemplete wrapper = null;
                GameObject item = null;

                item = m_MyGrid.createItem();
                this.m_MyGrid.activeItemAt(i);
                wrapper = item.GetComponent<FriendChatTemplete>();
                m_mySelectList.Add(wrapper);
            }

            // Lays the new chat rows out again after all 80 have been added.
            this.m_MyGrid.resetPosition();

            for (int i = 0; i < 10; ++i)
            {
                GameObject item = this.m_gridFriend.createItem();
                FriendItemWrapper wrapper = item.GetComponent<FriendItemWrapper>();
                wrapper.addListener(this);
                this.m_gridFriend.activeItemAt(i);
                wrapper.buttonKey = "friend";
            }

            this.m_gridFriend.resetPosition();

            for (int i = 0; i < 10; ++i)
            {
                GameObject item = this.m_gridBlack.createItem();
                FriendItemWrapper wrapper = item.GetComponent<FriendItemWrapper>();
                wrapper.addListener(this);
                this.m_gridBlack.activeItemAt(i);
                wrapper.buttonKey = "friend";
            }

            this.m_gridBlack.resetPosition();

            for (int i = 0; i < 10; ++i)
            {
                GameObject item = this.m_gridRecent.createItem();
                FriendItemWrapper wrapper = item.GetComponent<FriendItemWrapper>();
                wrapper.addListener(this);
                this.m_gridRecent.activeItemAt(i);

                wrapper.buttonKey = "friend";
            }

            this.m_gridRecent.resetPosition();
        }

        /// <summary>
        /// Deselects all four tabs (hidden user wrapper, plain sprite) and then highlights the tab
        /// matching the value. Any value other than 1, 2, 0 or -1 leaves every tab deselected.
        /// setPosition, getOnlineState and setFriendList later read the user wrapper visibility set
        /// here to know which tab is open.
        /// </summary>
        protected void setCheck(int tab)
        {
            this.m_toggleFriend.m_userWrapper.hide();
            this.m_toggleBlack.m_userWrapper.hide();
            this.m_toggleRecent.m_userWrapper.hide();
            this.m_toggleNear.m_userWrapper.hide();
            this.m_toggleFriend.m_btnIconSP.spriteName = "friend-point";
            this.m_toggleBlack.m_btnIconSP.spriteName = "friend-point";
            this.m_toggleRecent.m_btnIconSP.spriteName = "friend-point";
            this.m_toggleNear.m_btnIconSP.spriteName = "friend-point";
            this.m_toggleFriend.m_btnIconSP.snap();
            this.m_toggleBlack.m_btnIconSP.snap();
            this.m_toggleRecent.m_btnIconSP.snap();
            this.m_toggleNear.m_btnIconSP.snap();

            if (tab == 1)
            {
                this.m_toggleFriend.m_btnIconSP.spriteName = "friend-point-down";
                this.m_toggleFriend.m_userWrapper.show();
                this.m_toggleFriend.m_btnIconSP.snap();
            }
            else if (tab == 2)
            {
                this.m_toggleBlack.m_btnIconSP.spriteName = "friend-point-down";
                this.m_toggleBlack.m_userWrapper.show();
                this.m_toggleBlack.m_btnIconSP.snap();
            }
            else if (tab == 0)
            {
                this.m_toggleRecent.m_btnIconSP.spriteName = "friend-point-down";
                this.m_toggleRecent.m_userWrapper.show();
                this.m_toggleRecent.m_btnIconSP.snap();
            }
            else if (tab == -1)
            {
                this.m_toggleNear.m_btnIconSP.spriteName = "friend-point-down";
                this.m_toggleNear.m_userWrapper.show();
                this.m_toggleNear.m_btnIconSP.snap();
            }
        }

		/// <summary>
		/// 设置好友日志状态
		/// </summary>
        public void setLogState()
        {
            // Shows the notice dot on the log button only while the friend controller reports a
            // new friend log.
            bool has = AppCC.instance.friendController.hasNewFriendLog();
            if (has)
            {
                m_btnLog.m_noticeSP.show();
            }
            else
            {
                m_btnLog.m_noticeSP.hide();
            }
        }

        /// <summary>
        /// Marks the given row as selected by showing only its user wrapper among all rows of the
        /// current m_grid; every other row, active or not, gets its user wrapper hidden.
        /// </summary>
        protected void setCheckFriend(FriendItemWrapper wrapper)
        {
            int count = m_grid.getItemCount();

            for (int i = 0; i < count; i++)
            {
                GameObject item = m_grid.getItemAt(i);
                FriendItemWrapper fWrapper = item.GetComponent<FriendItemWrapper>();

                if (wrapper.Equals(fWrapper))
                {
                    fWrapper.m_userWrapper.show();
                }
                else
                {
                    fWrapper.m_userWrapper.hide();
                }
            }
        }

        /// <summary>
        /// Works out the layout from which tab's user wrapper is visible, so it has to run after
        /// setCheck. Top to bottom the tabs are friend, recent, blacklist, nearby, and each tab
        /// below the open list moves down by m_ScrollHeight. For example, with the blacklist open,
        /// only the nearby tab moves. The nearby branch only restores positions and leaves
        /// m_scrollView and m_grid as they were.
        /// </summary>
        protected void setPosition()
        {
            if (this.m_toggleFriend.m_userWrapper.visible)
            {
                this.m_scrollView = m_scrollViewFriend;
                this.m_grid = m_gridFriend;
                m_toggleRecent.y = m_oriRecY - m_ScrollHeight;
                m_toggleBlack.y = m_oriBlackY - m_ScrollHeight;
                m_toggleNear.y = m_oriNearY - m_ScrollHeight;
            }
            else if (this.m_toggleRecent.m_userWrapper.visible)
            {
                this.m_scrollView = m_scrollViewRecent;
                this.m_grid = m_gridRecent;
                m_toggleRecent.y = m_oriRecY;
                m_toggleBlack.y = m_oriBlackY - m_ScrollHeight;
                m_toggleNear.y = m_oriNearY - m_ScrollHeight;
            }
            else if (this.m_toggleBlack.m_userWrapper.visible)
            {
                this.m_scrollView = m_scrollViewBlack;
                this.m_grid = m_gridBlack;
                m_toggleRecent.y = m_oriRecY;
                m_toggleBlack.y = m_oriBlackY;
                m_toggleNear.y = m_oriNearY - m_ScrollHeight;
            }
            else if (this.m_toggleNear.m_userWrapper.visible)
            {
                m_toggleRecent.y = m_oriRecY;
                m_toggleBlack.y = m_oriBlackY;
                m_toggleNear.y = m_oriNearY;
            }
		}

		public void setCurCharID(int charid)
		{
			m_curSelectCharID = charid;
		}

        private void resetNearList()
        {
            // Hides every nearby row and scrolls to the top, so a refill starts from an empty
            // list.
            m_nearGrid.deactiveItems();
            m_nearScrollView.scrollToTop(true);
           
        }

        /// <summary>
        /// The order of calls matters. setCheck sets tab visibility, setPosition reads it to choose
        /// the view and grid, and the later list building reads the same visibility. The chat pane,
        /// nearby container and empty-text label are hidden first, and the branches below show what
        /// the new tab needs.
        /// </summary>
        public void selectTabBtn(int tap)
        {
            m_curTab = tap;
            this.setCheck(tap);
            this.setPosition();
            m_chatContainer.hide();
            m_nearContainer.hide();
            m_noFriendTxt.hide();
			// The recent tab only clears its list and asks for data by notification; it does not
			// call getOnlineState here.
			if (tap == 0)//最近联系人
            {
                resetList();
                ApplicationFacade.getInstance().SendNotification("GET_RECENT_TAKL_DO");
            }
			else if (tap == -1) //附近的人
            {
                // Clears the old nearby rows before showing the container, so stale entries never
                // appear while online states are requested.
                resetNearList();
                m_nearContainer.show();
				getOnlineState();
			}
			else
			{
				getOnlineState();
			}
        }

        /// <summary>
        /// Enables refresh only when the type-1000 cooldown has no entry or its lefttime is 0 or
        /// less. For example, a lefttime of 12 keeps the button disabled.
        /// </summary>
        public void judgeRefreshBtn()
        {
            ClientCDInfo info = AppCC.instance.myPlayerController.getCDInfo(1000);
            int lefttime = 0;
            if (info != null)
            {
                lefttime = info.lefttime;
            }
            if (lefttime <= 0)
            {
                m_btnRefresh.isEnabled = true;
            }
            else
            {
                m_btnRefresh.isEnabled = false;
            }
        }

        #region UIButtonWrapper click event
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
			
            // Keys are checked before button instances. Tabs come first, then the look and log
            // buttons, then list rows, the refresh button and nearby look buttons.
            if (wrapper.buttonKey.Equals("funBtn"))
            {
                int id = (int)wrapper.getParam();
                // Clicking the tab that is already open does nothing, so the selection and the
                // list are left alone.
                if (this.m_curTab == id)
                {
                    return;
                }
                // Switching tabs clears the selection, so setFriendList falls back to the first
                // row of the new list.
                setCurCharID(0);
                selectTabBtn(id);
            }
            else if (wrapper.Equals(m_btnLook))
            {
                int id = (int)wrapper.getParam();
                // Opens popup menu type 1 for the look button's character id. The chosen entry
                // comes back through onClickPopUpMenu.
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, id.ToString(), null);
            }
            else if (wrapper.Equals(m_btnLog))
            {
                ApplicationFacade.getInstance().SendNotification("OPEN_MYGANG_WINDOW", 2);
            }
            else if (wrapper.buttonKey.Equals("friend"))
            {
                // Row click: marks the row as selected, stores its param as the selected
                // character, and loads that character's chat into the pane.
                this.setCheckFriend((FriendItemWrapper)wrapper);

                setCurCharID((int)wrapper.getParam());
				this.setChatDate(this.m_curSelectCharID);
                m_chatContainer.show();
                m_noFriendTxt.hide();
                
            }
            else if (this.m_btnRefresh.Equals(wrapper))
            {
                //刷新附近玩家
                if (m_curTab == -1)
                {
                    // Only the nearby tab is rebuilt at once. On the other tabs the click only
                    // restarts the cooldown.
                    setFriendList();
                }
                //设置刷新冷却
                ConstConfigData data = ConfigDataManagerCenter.getConstConfig(55);//刷新冷却
                ClientCDInfo info = AppCC.instance.myPlayerController.getCDInfo(1000);
                if (info == null)
                {
                    info = new ClientCDInfo();
                    info.cdtype = 1000;
                }
                info.lefttime = data.getFirstIntValue();
                AppCC.instance.myPlayerController.addCDInfo(info);
                judgeRefreshBtn();
                
            }
            else if (wrapper.buttonKey.Equals("look"))
            {
                // Look buttons on nearby rows open the same type-1 popup, using their own param as
                // the character id.
                int id = (int)wrapper.getParam();
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, id.ToString(), null);
            }
        }
        #endregion

        #region 弹出菜单点击事件
        public void onClickPopUpMenu(PopbtnInfo info)
        {
            // Only type-1 menu entries, the kind this view opens, are handled, by passing them to
            // RoleUtility.
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }
        #endregion

        public int getCurCharID()
        {
            return m_curSelectCharID;
        }

        /// <summary>
        /// Shows the look button, hides delete, and shows delete again only when getPersonData's
        /// m_value is 1. m_value is read straight from the returned entry, so this expects the
        /// controller to have an entry for the selected character. It ends by filling the detail
        /// item for that character.
        /// </summary>
        public void refreshBtnState()
        {
            this.m_btnLook.show();
            this.m_btnDelFriend.hide();

            int charid = m_curSelectCharID;

            KeyValueVO data = ApplicationControllerCenter.getInstance().friendController.getPersonData(charid);
            bool online = ApplicationControllerCenter.getInstance().friendController.isCharOnLine(charid);
            if (data.m_value == 1)
            {
                this.m_btnDelFriend.show();
            }

            this.m_firendItemWrapper.setDetails(charid);
        }

        /// <summary>
        /// 刷新新消息状态
        /// </summary>
        public void refreshNewMsgState()
        {
            // Skips hidden rows, which still hold details from earlier fills. It then refreshes
            // the tab dots through setToggleNewMsg.
            int count = this.m_grid.getItemCount();
            for (int i = 0; i < count; i++)
            {
                GameObject row = this.m_grid.getItemAt(i);
                FriendItemWrapper itemWrapper = row.GetComponent<FriendItemWrapper>();
                if (itemWrapper.visible == false)
                {
                    continue;
                }
                itemWrapper.refreshNewMsg();
            }

            setToggleNewMsg();
        }

        /// <summary>
        /// 设置chatDate
        /// </summary>
        /// <param name="charid">角色ID</param>
        public void setChatDate(int charid)
        {
            // Params are set before refreshBtnState, so the look and delete buttons act on this
            // character.
            this.m_btnLook.setParam(charid);
            this.m_btnDelFriend.setParam(charid);
            this.refreshBtnState();

            List<MessageChat> message = ApplicationControllerCenter.getInstance().friendController.getChatMsg(charid);
            // Clears all chat rows before the refill, so rows left over from a character with more
            // messages do not stay visible.
            resetChat();

            int count = 0;
            // Fills rows 0 to n-1 in the order getChatMsg returns. With 100 messages, only the
            // first 80 are shown. It indexes m_mySelectList directly, so initCreate must have run.
            foreach (MessageChat msg in message)
            {
                if (count >= MAX_CHAT_NUM)
                    break;
                FriendChatTemplete item = this.m_mySelectList[count];
                item.setDetails(msg);
                this.m_MyGrid.activeItemAt(count);
                count++;
            }
            // Clears this character's new-message notice before refreshNewMsgState, so the row and
            // tab dots show it as read.
            ApplicationControllerCenter.getInstance().friendController.clearNoticeOneNewPrivateChatMsg(m_curSelectCharID);
            refreshNewMsgState();
            bool online = ApplicationControllerCenter.getInstance().friendController.isCharOnLine(charid);
            // This value is overwritten by the branches below. Blacklist status is checked before
            // online state, so a blacklisted character who is online still gets a disabled send
            // button and input with string 643.
            this.m_btnSend.isEnabled = online;

            ClientFriendInfo friend = AppCC.instance.friendController.getFriend(charid);

            if (friend != null && friend.status == (int)kTargetStatusType.enmTargetStatusType_Black)
            {
                this.m_btnSend.isEnabled = false;
                this.m_chatInputWrapper.setDefaultText(LanguageConfig.instance.getCommonString(643));
                this.m_chatInputWrapper.isEnabled = false;
            }
            else if (online == false)
            {
                this.m_btnSend.isEnabled = false;
                this.m_chatInputWrapper.setDefaultText(LanguageConfig.instance.getCommonString(642));
                this.m_chatInputWrapper.isEnabled = false;
            }
            else
            {
                this.m_btnSend.isEnabled = true;
                this.m_chatInputWrapper.setDefaultText(LanguageConfig.instance.getCommonString(641));
                this.m_chatInputWrapper.isEnabled = true;
            }

        }

        public static string getChatStr(MessageChat msg)
        {

            // Uses ChatView's message formatting, so private chat text matches the main chat.
            return ChatView.getChatStr(msg);
        }

        public void resetChat()
        {
            // Hides every chat row and then scrolls to the bottom, where the newest rows end up
            // after a refill.
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToBottom(true);
        }

        public void reset()
        {
            // Returns the panel to its idle state: list views and chat pane hidden, input cleared,
            // no selection, and m_curTab set to the integer value of the friend status.
            m_scrollViewBlack.hide();
            m_scrollViewFriend.hide();
            m_scrollViewRecent.hide();
            m_chatInputWrapper.clearText();
            this.setCurCharID(0);
            m_chatContainer.hide();
			m_noFriendTxt.hide();
            m_curTab = (int)kTargetStatusType.enmTargetStatusType_Friend;
        }

        public void resetList()
        {
            // Hides all three list views. setFriendList shows m_scrollView again for the open list
            // tab.
            m_scrollViewBlack.hide();
            m_scrollViewFriend.hide();
            m_scrollViewRecent.hide();

            // m_grid is null until setPosition first runs with a list tab open, so its items are
            // cleared only once it exists.
            if (m_grid != null)
            {
                m_grid.deactiveItems();
                this.m_scrollView.scrollToTop(true);
            }
		}

        public void setToggleNewMsg()
        {
            // Updates only the friend and recent dots. Each loop stops at the first character with
            // unread messages, since one is enough to show the dot.
            this.m_toggleFriend.m_noticeSP.hide();
            this.m_toggleRecent.m_noticeSP.hide();

            //判断好友列表是否有新消息
            List<ClientFriendInfo> flist = ApplicationControllerCenter.getInstance().friendController.getFriendListBy(kTargetStatusType.enmTargetStatusType_Friend);
            List<ClientRecentTalkInfo> rlist = ApplicationControllerCenter.getInstance().friendController.getRecentTalkInfo();
            foreach (ClientFriendInfo info in flist)
            {
                bool hasnew = AppCC.instance.friendController.charHasNewPrivateChatMsg(info.charid);
                if (hasnew)
                {
                    this.m_toggleFriend.m_noticeSP.show();
                    break;
                }
            }
            foreach (ClientRecentTalkInfo info in rlist)
            {
                bool hasnew = AppCC.instance.friendController.charHasNewPrivateChatMsg(info.charid);
                if (hasnew)
                {
                    this.m_toggleRecent.m_noticeSP.show();
                    break;
                }
            }
        }

        public void updateOnlineState()
        {
            int friendCount = ApplicationControllerCenter.getInstance().friendController.getFriendCount();
            List<ClientFriendInfo> friendList = ApplicationControllerCenter.getInstance().friendController.getFriendListBy(kTargetStatusType.enmTargetStatusType_Friend);
            List<ClientFriendInfo> blacklist = ApplicationControllerCenter.getInstance().friendController.getFriendListBy(kTargetStatusType.enmTargetStatusType_Black);
            //统计在线人数
            int onlinecount = 0;
            // Counts online friends and online blacklisted characters separately. Format strings
            // 56 and 638 then receive the online count and the list size, for example 3 and 10.
            foreach (ClientFriendInfo info in friendList)
            {
                bool online = ApplicationControllerCenter.getInstance().friendController.isCharOnLine(info.charid);
                if (online)
                {
                    onlinecount++;
                }
            }

            int blackonlinecount = 0;
            foreach (ClientFriendInfo info in blacklist)
            {
                bool online = ApplicationControllerCenter.getInstance().friendController.isCharOnLine(info.charid);
                if (online)
                {
                    blackonlinecount++;
                }
            }

            m_toggleFriend.text = LanguageConfig.instance.getCommonString(56, onlinecount, friendList.Count);
            m_toggleBlack.text = LanguageConfig.instance.getCommonString(638, blackonlinecount, blacklist.Count);
        }
        /// <summary>
        /// Sort comparer for recent contacts. An online contact compares as greater, and within the
        /// same online state an earlier lasttalktime compares as greater. After the ascending sort
        /// and Reverse in setFriendList, online contacts come first and each group runs from
        /// earliest to latest talk time. For example, online A at 10, online B at 20 and offline C
        /// at 30 sort to C, B, A and reverse to A, B, C.
        /// </summary>
        private int Compare(ClientRecentTalkInfo itemX, ClientRecentTalkInfo itemY)
        {
            bool onlinex = ApplicationControllerCenter.getInstance().friendController.isCharOnLine(itemX.charid);
            bool onliney = ApplicationControllerCenter.getInstance().friendController.isCharOnLine(itemY.charid);

            if (onlinex && !onliney)
                return 1;

            if (onliney && !onlinex)
                return -1;

            if (itemX.lasttalktime < itemY.lasttalktime)
            {
                return 1;
            }
            else if (itemX.lasttalktime > itemY.lasttalktime)
            {
                return -1;
            }
            return 0;
        }


        /// <summary>
        /// Ranks only by online state and returns 0 for ties. List.Sort is not stable, so rows
        /// within the online or offline group have no set order.
        /// </summary>
        private int CompareFriend(ClientFriendInfo itemX, ClientFriendInfo itemY)
        {
            bool onlinex = ApplicationControllerCenter.getInstance().friendController.isCharOnLine(itemX.charid);
            bool onliney = ApplicationControllerCenter.getInstance().friendController.isCharOnLine(itemY.charid);

            if (onlinex && !onliney)
                return 1;

            if (onliney && !onlinex)
                return -1;

            return 0;
        }

        public void getOnlineState()
        {
            List<int> uids = new List<int>();
            // The status stays at 0 when neither the friend nor the blacklist tab is open, and
            // that value is still passed to getFriendListBy.
            kTargetStatusType status = (kTargetStatusType)0;
            if (this.m_toggleFriend.m_userWrapper.visible)
            {
                status = kTargetStatusType.enmTargetStatusType_Friend;
            }
            else if (this.m_toggleBlack.m_userWrapper.visible)
            {
                status = kTargetStatusType.enmTargetStatusType_Black;
            }
            List<ClientFriendInfo> friendList = ApplicationControllerCenter.getInstance().friendController.getFriendListBy(status);
            List<ClientRecentTalkInfo> recent = ApplicationControllerCenter.getInstance().friendController.getRecentTalkInfo();
            List<RoleData> nearlist = PlayerWithTerrainMediator.getNearByPlayersStatic();
            // Gathers the ids from the open list, recent contacts and nearby players.
            // List.Contains drops duplicates, so a friend who is also nearby is sent only once.
            foreach (ClientFriendInfo info in friendList)
            {
                uids.Add(info.charid);
            }
            foreach (ClientRecentTalkInfo info in recent)
            {
                if (!uids.Contains(info.charid))
                {
                    uids.Add(info.charid);
                }
            }
            foreach (RoleData info in nearlist)
            {
                if (!uids.Contains(info.getUID()))
                {
                    uids.Add(info.getUID());
                }
            }
            // With any ids, online states are requested by notification. With none, the list is
            // built at once, so empty tabs still show their empty text.
            if (uids.Count > 0)
            {
                ApplicationFacade.getInstance().SendNotification("GET_ONLINE_STATE_DO", uids);
            }
            else
            {
                setFriendList();

            }
        }

        public void setFriendList()
        {
            // Recounts the tab labels, then clears both the list grid and the nearby grid before
            // refilling.
            updateOnlineState();
            resetList();
            resetNearList();
            m_noFriendTxt.hide();
            int status = 0;
            // The open tab is found from visibility, and it sets the empty-list text. If no tab is
            // visible, status stays 0 and the recent branch runs.
            if (this.m_toggleFriend.m_userWrapper.visible)
            {
                status = (int)kTargetStatusType.enmTargetStatusType_Friend;
                m_noFriendTxt.m_label.text = LanguageConfig.instance.getCommonString(635);
            }
            else if (this.m_toggleBlack.m_userWrapper.visible)
            {
                status = (int)kTargetStatusType.enmTargetStatusType_Black;
                m_noFriendTxt.m_label.text = LanguageConfig.instance.getCommonString(637);
            }
            else if (this.m_toggleRecent.m_userWrapper.visible)
            {
                status = 0;
                m_noFriendTxt.m_label.text = LanguageConfig.instance.getCommonString(636);
            }
            else if (this.m_toggleNear.m_userWrapper.visible)
            {
                status = -1;
                m_noFriendTxt.m_label.text = LanguageConfig.instance.getCommonString(721);
            }
            //生成列表
            if (status != -1)
            {
                // Shows again the view that resetList hid at the start of the rebuild.
                this.m_scrollView.show();
                if (status == (int)kTargetStatusType.enmTargetStatusType_Friend || status == (int)kTargetStatusType.enmTargetStatusType_Black)
                {
                    List<ClientFriendInfo> friends = ApplicationControllerCenter.getInstance().friendController.getFriendListBy((kTargetStatusType)status);
                    // Sort and Reverse put online characters first.
                    friends.Sort(new System.Comparison<ClientFriendInfo>(CompareFriend));
                    friends.Reverse();
                    int i = 0;
                    foreach (ClientFriendInfo info in friends)
                    {
                        GameObject item = null;
                        // Rows are reused by index, and createitem adds rows once the list
                        // outgrows the grid. Rows beyond the list stay deactivated from resetList.
                        if (i < this.m_grid.getItemCount())
                        {
                            item = this.m_grid.getItemAt(i);
                        }
                        else
                        {
                            item = createitem();
                        }
                        //添加
                        this.m_grid.activeItemAt(i);

                        FriendItemWrapper rowWrapper = item.GetComponent<FriendItemWrapper>();
                        rowWrapper.setDetails(info.charid);
                        i++;
                    }
                }
                else if (status == 0)
                {
                    List<ClientRecentTalkInfo> recentTalks = ApplicationControllerCenter.getInstance().friendController.getRecentTalkInfo();
                    recentTalks.Sort(new System.Comparison<ClientRecentTalkInfo>(Compare));
                    recentTalks.Reverse();
                    int i = 0;
                    foreach (ClientRecentTalkInfo info in recentTalks)
                    {
                        GameObject item = null;
                        if (i < this.m_grid.getItemCount())
                        {
                            item = this.m_grid.getItemAt(i);
                        }
                        else
                        {
                            item = createitem();
                        }
                        //添加
                        this.m_grid.activeItemAt(i);

                        FriendItemWrapper rowWrapper = item.GetComponent<FriendItemWrapper>();
                        rowWrapper.setDetails(info.charid);
                        i++;
                    }

                }

                // Scrolls to the top before choosing the row to select.
                this.m_scrollView.scrollToTop(true);
                FriendItemWrapper selectWrapper = null;
                FriendItemWrapper firstWrapper = null;
                // The fallback selection is row 0, and only when it was activated in this fill.
                if (this.m_grid.getItemCount() > 0)
                {
                    FriendItemWrapper topWrapper = this.m_grid.getItemAt(0).GetComponent<FriendItemWrapper>();
                    if (topWrapper.visible)
                    {
                        firstWrapper = topWrapper;
                    }
                }
                // Looks among the visible rows for the one whose param matches the stored
                // selection.
                for (int i = 0; i < this.m_grid.getItemCount(); i++)
                {
                    FriendItemWrapper rowWrapper = this.m_grid.getItemAt(i).GetComponent<FriendItemWrapper>();
                    if (rowWrapper.visible == false)
                    {
                        continue;
                    }
                    int charid = (int)rowWrapper.getParam();
                    if (charid == m_curSelectCharID)
                    {
                        selectWrapper = rowWrapper;
                        break;
                    }
                }
                // Calls notifyClickButton on the previous selection if it is still listed,
                // otherwise on the first row. If neither exists, it shows the empty text and hides
                // the chat pane.
                if (selectWrapper != null)
                {
                    selectWrapper.notifyClickButton(true);
                }
                else if (firstWrapper != null)
                {                    
                    firstWrapper.notifyClickButton(true);
                }
                else
                {
                    m_noFriendTxt.show();
                    m_chatContainer.hide();
                }                

            }
            else
            {
                //附近的人
                List<RoleData> nearPlayers = PlayerWithTerrainMediator.getNearByPlayersStatic();
                // The three counters fill the nearby summary labels after the loop.
                int index = 0;
				int friendnum = 0;
				int gangnum = 0;
				int nonenum = 0;
                foreach (RoleData role in nearPlayers)
                {
                    GameObject item = null;
                    if (index < this.m_nearGrid.getItemCount())
                    {
                        item = this.m_nearGrid.getItemAt(index);
                    }
                    else
                    {
                        // New nearby rows get their look button registered under key "look", so
                        // clicks reach the popup branch. They are kept in m_nearList.
                        item = this.m_nearGrid.createItem();
                        NearItemWrapper wrapper = item.GetComponent<NearItemWrapper>();
                        wrapper.m_btnLook.addListener(this);
                        wrapper.m_btnLook.buttonKey = "look";
                        m_nearList.Add(wrapper);
                    }
					ClientFriendInfo info = ApplicationControllerCenter.getInstance().friendController.getFriend(role.getUID());
					ClientGangMemberInfo gangmenberinfo = AppCC.instance.gangController.getGangMember(role.getUID());
					// Each player is counted once. A friend with status 1 counts first, a gang
					// member second, and anyone else last, so a friend who is also in the gang
					// counts only as a friend.
					if (info != null && info.status == 1 )
					{
						friendnum++;
					}
					else if (gangmenberinfo != null)
					{
						gangnum++;
					}
					else
					{
						nonenum++;
					}
                    NearItemWrapper nearWrapper = item.GetComponent<NearItemWrapper>();
                    this.m_nearGrid.activeItemAt(index);
                    nearWrapper.setDetails(role);
                    // Alternates row backgrounds by index: even rows use one sprite and odd rows
                    // the other.
                    if (index % 2 == 0)
                    {
                        nearWrapper.m_bgSp.spriteName = "create-hengB";
                    }
                    else
                    {
                        nearWrapper.m_bgSp.spriteName = "create-hengA";
                    }
                    index++;
                }
				m_friendTxt.m_label.text = friendnum.ToString();
				m_gangTxt.m_label.text = gangnum.ToString();
				m_noneFriendTxt.m_label.text = nonenum.ToString();
                // The empty text shows only when there are no nearby players at all; the counters
                // then read 0.
                if (nearPlayers.Count == 0)
                {
                    m_noFriendTxt.show();
                }
            }
        }


        /// <summary>
        /// Adds one row to the current m_grid, set up like the rows from initCreate: registered
        /// with this view and keyed "friend".
        /// </summary>
        public GameObject createitem()
        {
            GameObject item = this.m_grid.createItem();
            FriendItemWrapper wrapper = item.GetComponent<FriendItemWrapper>();
            wrapper.addListener(this);
            wrapper.buttonKey = "friend";
            return item;
        }

        /// <summary>
        /// Double clicks and presses are not handled; the listener interface requires these
        /// methods.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
    }
}
