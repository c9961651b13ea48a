/*
 * Lists the player's friends as rows in a scrollable grid, reading the mediator's open type to
 * decide which friends appear and what a click does. setFriendList hides the grid, records every
 * friend's charid in m_onlineList and requests their online states. createitem later fills rows
 * from the friend list, reusing row wrappers pooled in m_mySelectList by slot index, and pads
 * short lists with empty rows. In band mode, getBandState asks for each recorded friend's public
 * info, and setBandState hands each answer to the visible rows. Row buttons report back here:
 * select sends SELECT_SIMPLE_FRIEND, and check opens a popup menu.
 */
using com.bridano.v2.social;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    class FriendSimpleView : UIWindowWrapper, IUIButtonWrapperEventListener,IPopupEventListener
    {
        public UIImageButtonWrapper m_btnClose;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of row wrappers indexed by grid slot. Entries are reused across rebuilds and only
        /// ever added, never removed, until dispose.
        /// </summary>
        protected List<FriendSimpleItemWrapper> m_mySelectList;
        protected bool m_bSystemList = true;
        public FriendSimpleMediator m_mediator;
        /// <summary>
        /// Charid of every friend from the last setFriendList call; null until that first call.
        /// </summary>
        private List<int> m_onlineList;
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_mySelectList = new List<FriendSimpleItemWrapper>();
        }
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            // Pooled rows and widgets are disposed, then their references are cleared so nothing
            // reaches them after teardown.
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy);
            m_mySelectList = null;
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;
        }

        public void onClickPopUpMenu(PopbtnInfo info)
        {
            // Popup choices of type 1 go to the nickname click handling; any other type is
            // ignored.
            if (info.m_type == 1)
            {
                RoleUtility.processClickNickName(info);
            }
        }

        

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("select"))
            {
                // The button is disabled on the first click. In the offline branch below it stays
                // disabled after the early return.
                wrapper.isEnabled = false;
                UIImageButtonWrapper uiButton = wrapper as UIImageButtonWrapper;
                ClientFriendInfo charInfo = wrapper.getParam() as ClientFriendInfo;
                // Flower mode hides the picker window but still sends the selection below.
                if (m_mediator.getOpenType() == FriendSimpleMediator.FLOWER)
                {
                    GameFunction.hideMediator("SIMPLE_FRIEND_MEDIATOR");
                }
                else if (m_mediator.getOpenType() == FriendSimpleMediator.TEAM || m_mediator.getOpenType() == FriendSimpleMediator.CAMPUS)
                {
                    // The row's image label carries its online flag as a boxed bool. Team and
                    // campus picks refuse an offline friend with a prompt and send nothing.
                    bool online = (bool)uiButton.m_imageLabel.getParam();
                    if (!online)
                    {
                        AppCC.instance.promptController.showPromptGuideBox(LanguageConfig.instance.getCommonString(CommonString.COMMON_175));
                        return;
                    }
                }

                ApplicationFacade.instance.SendNotification("SELECT_SIMPLE_FRIEND", charInfo);
            }
            else if (wrapper.buttonKey.Equals("check"))
            {
                ClientFriendInfo charInfo = wrapper.getParam() as ClientFriendInfo;
                // Opens popup menu type 1 keyed by the charid as a string; the chosen entry comes
                // back through onClickPopUpMenu.
                ApplicationControllerCenter.getInstance().popUpController.showPopupMenu(1, this, charInfo.charid.ToString());
            }
        }

        #region 接口成员

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        #endregion

        /// <summary>
        /// Sort comparison on online state. The flags go to compareBool as y then x, which reverses
        /// the order a plain x, y comparison would give.
        /// </summary>
        private int compare(ClientFriendInfo x, ClientFriendInfo y)
        {
            bool xOnLine = AppCC.instance.friendController.isCharOnLine(x.charid);
            bool yOnLine = AppCC.instance.friendController.isCharOnLine(y.charid);
            return UtilityFunction.compareBool(yOnLine, xOnLine);
        }

        public void setBandState(GetCharVO vo)
        {
            foreach (FriendSimpleItemWrapper item in m_mySelectList)
            {
                if (!item.visible) continue;
                // Stops at the first visible row whose setBandInfo returns true, so one reply
                // updates at most one row.
                bool ok = item.setBandInfo(vo);
                if (ok) break;
            }
        }

        public void createitem()
        {
            List<ClientFriendInfo> friendList = ApplicationControllerCenter.instance.friendController.getFriendListBy(kTargetStatusType.enmTargetStatusType_Friend);
            friendList.Sort(compare);

            int index = 0;
            int openType = m_mediator.getOpenType();
            foreach (ClientFriendInfo _item in friendList)
            {
                // Gang and band modes skip friends already in that group, matching the check the
                // mediator made before showing the window.
                if (openType == FriendSimpleMediator.GANG)
                {
                    var member = AppCC.instance.gangController.getGangMember(_item.charid);
                    if (member != null) continue;
                }
                if (openType == FriendSimpleMediator.BAND)
                {
                    var member = AppCC.instance.gangController.getBandMember(_item.charid);
                    if (member != null) continue;
                }

                FriendSimpleItemWrapper item = null;
                GameObject itemObj = null;
                // When the pool is too short, a new grid item is created and wired once: both
                // buttons get this view as listener and the keys that onUIButtonWrapperClick
                // switches on.
                if (index >= m_mySelectList.Count)
                {
                    itemObj = m_MyGrid.createItem();
                    item = itemObj.GetComponent<FriendSimpleItemWrapper>();
                    item.m_btnCheck.addListener(this);
                    item.m_btnSelect.addListener(this);
                    item.m_btnCheck.buttonKey = "check";
                    item.m_btnSelect.buttonKey = "select";
                    m_mySelectList.Add(item);
                }
                else
                {
                    item = m_mySelectList[index];
                }
                // index counts only the rows shown, so filtered friends leave no gaps in the
                // slots.
                item.setDetails(_item, index, openType, true);
                m_MyGrid.activeItemAt(index);
                index++;
            }
            // Short lists are padded with empty rows (null info, flag false) through slot 7. For
            // example, 3 shown friends fill slots 3 to 7 with five blank rows, eight rows in
            // total.
            if (index < 7)
            {
                for (int i = index; i <= 7; i++)
                {
                    FriendSimpleItemWrapper item = null;
                    GameObject itemObj = null;
                    if (i >= m_mySelectList.Count)
                    {
                        itemObj = m_MyGrid.createItem();
                        item = itemObj.GetComponent<FriendSimpleItemWrapper>();
                        item.m_btnCheck.addListener(this);
                        item.m_btnSelect.addListener(this);
                        item.m_btnCheck.buttonKey = "check";
                        item.m_btnSelect.buttonKey = "select";
                        m_mySelectList.Add(item);
                    }
                    else
                    {
                        item = m_mySelectList[i];
                    }
                    item.setDetails(null, i, openType, false);
                    m_MyGrid.activeItemAt(i);
                }
            }
            m_ScrollWrapper.scrollToTop(true);
        }



        public void reset()
        {
            resetList();
        }

        private void resetList()
        {
            // Every grid item is hidden first, so rows from an earlier open stay out of view until
            // createitem activates the slots it fills.
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);
        }


        public void updateState()
        {
            foreach (FriendSimpleItemWrapper item in m_mySelectList)
            {
                // Pooled rows that are currently hidden are skipped.
                if (!item.visible) continue;
                item.updateState();
            }
        }

        public void getBandState()
        {
            // Nothing can be requested until setFriendList has recorded the charids.
            if (m_onlineList == null) return;
            if (m_mediator.getOpenType() == FriendSimpleMediator.BAND)
            {
                foreach (int _charid in this.m_onlineList)
                {
                    GetCharVO vo = new GetCharVO();
                    vo.charId = _charid;
                    // Each request uses the player's own zone id.
                    vo.zoneId = AppCC.instance.myPlayerController.getMyZoneId();
                    ApplicationFacade.getInstance().SendNotification("GET_CHAR_PUBLIC_INFO_DO", vo);
                }
            }
            
        }

        public void setFriendList()
        {
            this.resetList();
            List<ClientFriendInfo> friendList = ApplicationControllerCenter.instance.friendController.getFriendListBy(kTargetStatusType.enmTargetStatusType_Friend);
            // The list is created once and cleared on later calls, so it always holds only the
            // current friends.
            if (m_onlineList == null)
            {
                m_onlineList = new List<int>();
            }
            else
            {
                m_onlineList.Clear();
            }

            foreach (ClientFriendInfo _item in friendList)
            {
                m_onlineList.Add(_item.charid);
            }
            // No online-state request is sent for an empty friend list.
            if (m_onlineList.Count > 0)
            {
                ApplicationFacade.getInstance().SendNotification("GET_ONLINE_STATE_DO", m_onlineList);
            }
           
        }
    }
}
