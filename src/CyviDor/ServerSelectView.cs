/*
 * Runs the server selection window. A column of group buttons switches the content panel between a
 * "my servers" grid (servers where the player has a role) and the grid for one server group, and a
 * fixed set of recommended slots is also shown. initServerTap sorts the updater's server list into
 * these sets, fills the recommended slots, builds the group buttons and opens one of them. All
 * clicks arrive in onUIButtonWrapperClick and are routed by buttonKey: a group button refills the
 * content grid, and a server entry sends CHANGE_SELECT_SERVER through the mediator and closes the
 * window. Item wrappers are kept in lists and reused; each refresh deactivates a grid and
 * activates only the indices it fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;  
namespace CyviDor
{
    class ServerSelectView:UIWindowWrapper,IUIButtonWrapperEventListener
    {
        public  const int ONE_PAGE_COUNT = 20;

        public UIWrapper m_myContainer;
        public UIScrollViewWrapper m_MyScrollWrapper;
        /// <summary>
        /// Reused item wrappers for the my-servers grid, grown as needed by setServerList.
        /// </summary>
        protected List<ServerItemWrapper> m_mySelectList;
        /// <summary>
        /// Fixed recommended slots; their count limits how many recommended servers are shown.
        /// </summary>
        public List<ServerItemWrapper> m_recomList;
        public UIScrollItemGridWrapper m_MyGrid;

        public  UIWrapper m_ServerContianer;
        public UIScrollViewWrapper m_serverScrollWrapper;
        public UIScrollItemGridWrapper m_serverGrid;
         protected List<ServerItemWrapper> m_ServerItemList;

        public UIScrollViewWrapper m_SelectWrapper;
        public  UIScrollItemGridWrapper m_SelectGrid;
        /// <summary>
        /// Reused group buttons: 30 are created in onInitWrapper, and initServerTap adds more when
        /// needed.
        /// </summary>
        protected List<UIImageButtonWrapper> m_selectBtnList;
        public UIImageButtonWrapper m_btnClose;

        protected List<ServerItemData> m_allServerList;

        protected List<ServerItemData> m_myServerList;
        protected List<ServerItemData> m_recommonList;
        protected KeyValueVO m_rangeVO;
        protected int m_totlePage;
        protected ServerSelectMediator m_mediator;

      
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_myContainer, false, destroy);
            m_myContainer = null;
            UIWrapperHelper.instance.dispose(m_MyScrollWrapper, false, destroy);
            m_MyScrollWrapper = null;
            UIWrapperHelper.instance.dispose<ServerItemWrapper>(m_mySelectList, false, destroy);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ServerContianer, false, destroy);
            m_ServerContianer = null;
            UIWrapperHelper.instance.dispose(m_serverScrollWrapper, false, destroy);
            m_serverScrollWrapper = null;

            UIWrapperHelper.instance.dispose(m_serverGrid, false, destroy);
            m_serverGrid = null;

            UIWrapperHelper.instance.dispose<ServerItemWrapper>(m_ServerItemList, false, destroy);
            m_ServerItemList = null;

            UIWrapperHelper.instance.dispose(m_SelectWrapper, false, destroy);
            m_SelectWrapper = null;
            UIWrapperHelper.instance.dispose(m_SelectGrid, false, destroy);
            m_SelectGrid = null;
            UIWrapperHelper.instance.dispose<UIImageButtonWrapper>(m_selectBtnList, false, destroy);
            m_selectBtnList = null;
           
            UIWrapperHelper.instance.dispose(m_btnClose, false, destroy);
            m_btnClose = null;

            if(m_allServerList!=null)
                m_allServerList.Clear();
            if(m_myServerList!=null)
                m_myServerList.Clear();
            if (m_recommonList != null)
                m_recommonList.Clear();
            m_rangeVO = null;
            m_mediator = null;
           
        }

        /// <summary>
        /// Builds the data lists and item lists, then connects the close button and the recommended
        /// slots to this listener. Recommended slots use the "ServerItemData" key so their clicks
        /// take the same path as grid entries.
        /// </summary>
        protected override void onInitWrapper()
        {
            m_allServerList = new List<ServerItemData>();
            m_myServerList = new List<ServerItemData>();
            m_recommonList = new List<ServerItemData>();
            m_mySelectList = new List<ServerItemWrapper>();
            m_ServerItemList = new List<ServerItemWrapper>();
            m_selectBtnList = new List<UIImageButtonWrapper>();
            m_rangeVO = new KeyValueVO(0, 0);
            m_btnClose.addListener(this);
            foreach (ServerItemWrapper wrapper in m_recomList)
            {
                wrapper.addListener(this);
                wrapper.buttonKey = "ServerItemData";
            }
            // Both content panels stay hidden until a group button is chosen.
            m_myContainer.hide();
            m_ServerContianer.hide();
            for (int i = 0; i < 30; i++) 
            {
                UIImageButtonWrapper wrapper = null;
                GameObject go=null;
                go =  m_SelectGrid.createItem();
                wrapper = go.GetComponent<UIImageButtonWrapper>();
                wrapper.addListener(this);
                wrapper.buttonKey = "toggle";
                m_selectBtnList.Add(wrapper);
             }
        }
        public void setMediator(ServerSelectMediator me)
        {
            m_mediator = me;
        }
        /// <summary>
        /// Deactivates every group button and scrolls the column to the top. The wrappers stay in
        /// m_selectBtnList for reuse.
        /// </summary>
        public void resetBtnList()
        {
            m_SelectGrid.deactiveItems();
            m_SelectWrapper.scrollToTop(true);
        }

        /// <summary>
        /// Linear scan of the server list that returns the group name of the first server whose
        /// groupsort matches, or an empty string when none matches.
        /// </summary>
        public string getGroupName(int group)
        {
            List<ServerItemData> allServerList = updater.GetInstance().getServerList();
            foreach (ServerItemData serverData in allServerList)
            {
                if (serverData.groupsort == group)
                {
                    return serverData.group;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// The group button and recommended slot refresh. The steps run in this order: reset the
        /// buttons, split the server list into sets, fill the recommended slots, build the ordered
        /// key list, fill the buttons, then open one button.
        /// </summary>
        public void initServerTap(Dictionary<int, List<int>> sertapDic)
        {
            List<ServerItemData> allServerList = updater.GetInstance().getServerList();
            resetBtnList();
           
            m_allServerList.Clear();
            m_myServerList.Clear();
            m_recommonList.Clear();
            ServerItemData lastLoginServer = null;
            foreach (ServerItemData serverData in allServerList)
            {
                m_allServerList.Add(serverData);
                // A server can be in both the my-servers list and the recommended list.
                if (serverData.roleLevel > 0)
                {
                    m_myServerList.Add(serverData);
                }
                if (serverData.recommand > 0)
                {
                    m_recommonList.Add(serverData);
                }
                if (serverData.lastlogin > 0)
                { 
                     lastLoginServer = serverData;
                }
            }
            // Every recommended slot is hidden first, so slots beyond the current count don't keep
            // old data.
            foreach (ServerItemWrapper wrapper in m_recomList)
            {
                wrapper.hide();
            }
            // At most m_recomList.Count recommended servers are shown; any further entries are
            // skipped.
            for(int i=0;i<m_recommonList.Count;i++)
            {
                ServerItemData serverData = m_recommonList[i];
                if(i>=m_recomList.Count)
                {
                    break;
                }
                ServerItemWrapper wrapper = m_recomList[i];
                wrapper.setDetails(serverData, false);
                wrapper.show();
            }
            List<int> keyList = new List<int>();
            // -1 is the key for the "my servers" button and is listed first, but only when the
            // player has a role on at least one server.
            if (m_myServerList.Count > 0)
            {
                keyList.Add(-1);
            }
            
            // Scanning from 9999 down puts group keys in descending order. For example, keys {1,
            // 3, 2} become [-1, 3, 2, 1] when my servers exist. Keys below 0 or above 9999 never
            // get a button.
            for (int i = 9999; i >= 0; i--)
            {
                if (!sertapDic.ContainsKey(i))
                {
                    continue;
                }                 
                keyList.Add(i);
            }
            UIImageButtonWrapper firstSelectWrapper = null;
            UIImageButtonWrapper lastSelectWrapper = null;
            UIImageButtonWrapper roleSelectWrapper = null;
            int index = 0;
            foreach (int key in keyList)
            {
                string group = getGroupName(key);
                UIImageButtonWrapper selectWrapper = null;
                GameObject go = null;
                // Reuses an existing button by index and creates a new one only after all existing
                // ones are used.
                if (index >= m_selectBtnList.Count)
                {
                    go = m_SelectGrid.createItem();
                    selectWrapper = go.GetComponent<UIImageButtonWrapper>();
                    selectWrapper.addListener(this);
                    selectWrapper.buttonKey = "toggle";
                    m_selectBtnList.Add(selectWrapper);
                }
                else
                {
                    selectWrapper = m_selectBtnList[index];
                }
                selectWrapper.m_imageLabel.text = group;
                // The -1 button gets the localized label 192, replacing the group name lookup.
                if (key == -1)
                {

                    selectWrapper.m_imageLabel.text = LanguageConfig.instance.getCommonString(192);
                    roleSelectWrapper = selectWrapper;
                }
                if (firstSelectWrapper == null)
                {
                    firstSelectWrapper = selectWrapper;
                }
                lastSelectWrapper = selectWrapper;
                // The key is stored as the button param, and the toggle branch of the click
                // handler unboxes it as an int.
                selectWrapper.setParam(key);
                // Reactivates this index, which resetBtnList deactivated.
                m_SelectGrid.activeItemAt(index);
                index++;
            }
            m_SelectWrapper.scrollToTop(true);
            // The window opens on the my-servers button when it exists and on the first group
            // otherwise. With no keys, neither button is clicked.
            if (roleSelectWrapper != null)
            {
                roleSelectWrapper.notifyClickButton(true);
            }
            else if (firstSelectWrapper != null)
            {
                firstSelectWrapper.notifyClickButton(true);
            }            
        }

        /// <summary>
        /// Shows the notice sprite only on the clicked group button and hides it on every other
        /// button, so one group at a time appears selected.
        /// </summary>
        protected void setCheck(UIImageButtonWrapper wrapper)
        {
            foreach (UIImageButtonWrapper itemWrapper in m_selectBtnList)
            {
                if (itemWrapper.Equals(wrapper))
                {
                    itemWrapper.m_noticeSP.show();
                }
                else
                {
                    itemWrapper.m_noticeSP.hide();
                }
            }
        }
         
        /// <summary>
        /// Routes by buttonKey: a server entry sends its ServerItemData through the mediator and
        /// closes the window, and a group button marks itself and loads its list. The close button
        /// is checked by identity after both key checks.
        /// </summary>
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
             if (wrapper.buttonKey == "ServerItemData")
             {
                 ServerItemData serverData =  wrapper.getParam() as ServerItemData;
                 if (DebugInfo.DEBUG)
                 {
                     DebugInfo.Log(string.Format("serverData serverName:{0}", serverData.serverName));
                 }
                 m_mediator.SendNotification(ApplicationNotificationCenter.CHANGE_SELECT_SERVER, serverData);
                 m_mediator.hideWindow(false);
             }
            else if(wrapper.buttonKey.Equals( "toggle"))
            {
                setCheck((UIImageButtonWrapper)wrapper);
                int key = (int)wrapper.getParam();  
                setServerList(key);
            }
            else if (wrapper.Equals(m_btnClose))
            {
                m_mediator.hideWindow(false);
            }
           
        }
        /// <summary>
        /// Clears all three grids and hides both panels. The mediator calls this before
        /// initServerTap.
        /// </summary>
        public void reset()
        {
            resetBtnList();
            resetMyServerList();
            resetServerList();
            m_ServerContianer.hide();
            m_myContainer.hide();
        }
        
        private void resetServerList()
        {
            m_serverGrid.deactiveItems();
            m_serverScrollWrapper.scrollToTop(true);
        }
        private void resetMyServerList()
        {
            m_MyGrid.deactiveItems();
            m_MyScrollWrapper.scrollToTop(true);
        }
        /// <summary>
        /// Server id comparer for Sort that passes y and x to compareInt in swapped order,
        /// reversing the order that compareInt(x, y) would give.
        /// </summary>
        private int compare(int x, int y)
        {
            ServerItemData testX = getserverData(x);
            ServerItemData testY = getserverData(y);
            int value = UtilityFunction.compareInt(y, x);
            return value;
        }
        /// <summary>
        /// A key found in the tab dictionary fills the group grid, and any other key, such as -1,
        /// fills the my-servers grid. Both branches reset their grid, reuse or create item wrappers
        /// by index, activate each used index and scroll to the top.
        /// </summary>
        private void setServerList(int key)
        {
            int index = 0;
            ServerItemWrapper serverItem = null;
            GameObject go = null;
            Dictionary<int, List<int>> sertapDic = updater.GetInstance().getServerTap();
            if (sertapDic.ContainsKey(key))
            {
                m_ServerContianer.show();
                m_myContainer.hide();
                resetServerList();
                List<int> serverList = sertapDic[key];
                // List.Sort reorders the list that is stored in the dictionary, in place.
                serverList.Sort(compare);
                index = 0;
                foreach (int serverid in serverList)
                {
                    serverItem = null;
                    go = null;
                    if (index >= m_ServerItemList.Count)
                    {
                        go = m_serverGrid.createItem();
                        serverItem = go.GetComponent<ServerItemWrapper>();
                        serverItem.addListener(this);
                        serverItem.buttonKey = "ServerItemData";
                        m_ServerItemList.Add(serverItem);
                    }
                    else
                    {
                        serverItem = m_ServerItemList[index];
                    }
                    ServerItemData serverItemData = getserverData(serverid);
                    // Group entries always use the server layout because role level display is
                    // turned off here.
                    serverItem.setDetails(serverItemData,false);
                    m_serverGrid.activeItemAt(index);
                    index++;
                }
                m_serverScrollWrapper.scrollToTop(true);
            }
            else
            {
                m_myContainer.show();
                m_ServerContianer.hide();
                resetMyServerList();
                index = 0;
                foreach (ServerItemData serverItemData in m_myServerList)
                {
                    serverItem = null;
                    go = null;
                    if (index >= m_mySelectList.Count)
                    {
                        go = m_MyGrid.createItem();
                        serverItem = go.GetComponent<ServerItemWrapper>();
                        serverItem.addListener(this);
                        serverItem.buttonKey = "ServerItemData";
                        m_mySelectList.Add(serverItem);
                    }
                    else
                    {
                        serverItem = m_mySelectList[index];
                    }
                    // My-servers entries pass true, so servers where the player has a role show
                    // the role layout.
                    serverItem.setDetails(serverItemData, true);
                    m_MyGrid.activeItemAt(index);
                    index++;
                }
                m_MyScrollWrapper.scrollToTop(true);
            }
            
        }
        /// <summary>
        /// Linear scan of the updater's server list that returns the first entry with a matching
        /// id, or null when none matches.
        /// </summary>
        private ServerItemData getserverData(int serverid)
        {
            List<ServerItemData> allsever = updater.GetInstance().getServerList();
            foreach (ServerItemData serverData in allsever)
            {
                if (serverData.serverid == serverid)
                {
                    return serverData;
                }
            }
            return null;
        }
        /// <summary>
        /// Double-click and press events are required by the listener interface and are ignored.
        /// </summary>
        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }
        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }
    
}
