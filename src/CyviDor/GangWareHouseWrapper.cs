/*
 * Lists friend log entries in a scroll grid and turns item button clicks into friend requests or
 * flower notifications. setDetails clears the view and sends GET_FRIEND_LOG_DO. setLog then reads
 * the log list from the friend controller and fills the grid, reusing wrappers kept in
 * m_mySelectList and creating new ones only when more are needed. refreshLogFriendState redraws
 * each visible item from the log it already holds.
 */
using System.Collections.Generic;
using com.bridano.v2.gang;
using com.bridano.v2.enm;
using com.bridano.v2.social;
using com.bridano.v2.utils;
using UnityEngine;
namespace CyviDor
{
    public class GangWareHouseWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
		public UIImageButtonWrapper m_btnClose;
        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        protected List<FriendLogItemWrapper> m_mySelectList; 
        

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_btnClose,false,destroy,true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose<FriendLogItemWrapper>(m_mySelectList,false,destroy,true);
			m_mySelectList = null;
			UIWrapperHelper.instance.dispose(m_MyGrid,false,destroy,true);
			m_MyGrid = null;
			UIWrapperHelper.instance.dispose(m_ScrollWrapper,false,destroy,true);
			m_ScrollWrapper = null;
		}
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // Each item's function button carries a key and a role id as its param. "add" requests
            // friendship with that role, and "send" passes the id with OPEN_FLOWER.
            if (wrapper.buttonKey.Equals("add"))
            {
                int roleId = (int)((IUIParamWrapper)wrapper).getParam();
                RoleUtility.addFriend(roleId);
            }
            else if (wrapper.buttonKey.Equals("send"))
            {
                int roleId = (int)((IUIParamWrapper)wrapper).getParam();
                ApplicationFacade.getInstance().SendNotification("OPEN_FLOWER", roleId);
            }
        }
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // Starts empty, and setLog only adds to it, so wrappers are reused across later calls.
            m_mySelectList = new List<FriendLogItemWrapper>();
        }

	    public void reset( ){
		    resetScroll();
		 
		 
		 }

        public void resetScroll()
        {
           m_ScrollWrapper.scrollToTop(true);
           m_MyGrid.deactiveItems();
        }


        public void setDetails()
        {
            resetScroll();
            ApplicationFacade.getInstance().SendNotification("GET_FRIEND_LOG_DO");
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public void refreshLogFriendState()
        {
            foreach (FriendLogItemWrapper item in m_mySelectList)
            {
                if (!item.visible)
                    continue;
                ClientSocialLog log = item.m_log;
                item.setDetails(log);
            }
        }

        public void setLog()
        {
            List<ClientSocialLog> logList = AppCC.instance.friendController.getFriendLogList();
            // Runs before filling, so the grid is scrolled to the top and its items deactivated
            // before this list's items are activated.
            resetScroll();
            int listIdx = 0;
            for (int i = 0, c = logList.Count; i < c; ++i)
            {
                FriendLogItemWrapper guideW = null;
                GameObject pItem = null;

                // New wrappers are created only beyond the reused count and get this wrapper as
                // button listener once; e.g. 3 kept wrappers and 5 logs creates 2.
                if (listIdx >= m_mySelectList.Count)
                {
                    pItem = m_MyGrid.createItem();
                    guideW = (FriendLogItemWrapper)pItem.GetComponent<FriendLogItemWrapper>();
                    guideW.m_btnFun.addListener(this);
                    m_mySelectList.Add(guideW);
                }
                else
                {
                    guideW = m_mySelectList[listIdx];
                }
                // i and listIdx stay equal here because no entry is skipped.
                m_MyGrid.activeItemAt(i);

                guideW.setDetails(logList[i]);
                ++listIdx;

            }
        }

    }
}
