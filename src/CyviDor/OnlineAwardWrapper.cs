/*
 * Shows the current day's online awards in a fixed pool of ten slots, and sends a claim request
 * when a slot's button is clicked. onInitWrapperCreate builds the pool once. setAward then fills
 * and activates as many slots as the day's config lists, and updateAwardState gives each visible
 * slot a state from the server's draw count and a cooldown. Both methods read the same notify
 * message from the mail controller and the config entry keyed by its current_day, and both return
 * unchanged when that entry is missing. setAward must run before updateAwardState so that each
 * slot's m_curDrawIndex is set.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.Operating;
using com.bridano.v2.character;

namespace CyviDor
{
    /// <summary>
    /// 在线领奖
    /// </summary>
    public class OnlineAwardWrapper : UIWrapper, IUIButtonWrapperEventListener
    {

        public UIScrollItemGridWrapper m_MyGrid;
        public UIScrollViewWrapper m_ScrollWrapper;
        /// <summary>
        /// Pool of slot wrappers filled in onInitWrapperCreate; its fixed size caps how many awards
        /// can be shown.
        /// </summary>
        protected List<OnlineAwardItemWrapper> m_mySelectList;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy);
            m_MyGrid = null;
            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy);
            m_ScrollWrapper = null;
            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy);
            m_mySelectList = null;
        }
        protected override void onInitWrapperCreate()
        {
            m_mySelectList = new List<OnlineAwardItemWrapper>();
            OnlineAwardItemWrapper mc = null;
            GameObject go = null;
            // Every slot's button gets the same key "award", so the click handler sends one
            // notification with no slot index.
            for (int i = 0; i < 10; i++)
            {
                go = m_MyGrid.createItem();
                mc = go.GetComponent<OnlineAwardItemWrapper>();
                mc.m_btnFun.addListener(this);
                mc.m_btnFun.buttonKey = StringUtils.combine("award");
                mc.resest();
                m_MyGrid.activeItemAt(i);
                m_mySelectList.Add(mc);
            }
        }
        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }
        public void reset()
        {
            resetList();
        }
        private void resetList()
        {
            m_MyGrid.deactiveItems();
            m_ScrollWrapper.scrollToTop(true);
        }
        public void setAward()
        {
            resetList();
            MessageCreateOnlineAwardNotify msg = AppCC.instance.mailController.getOnlineAward();
            DayOnlineAwardConfigData data = CDMC.instance.getData(205, msg.current_day) as DayOnlineAwardConfigData;
            if (data == null)
            {
                return;
            }
            List<int> items = data.getDropList();
            List<int> cdList = data.getCDList();
            // items[i] is paired with cdList[i], so the CD list needs at least as many entries as
            // the drop list; awards past the tenth slot are dropped by the break below.
            for (int i = 0; i < items.Count; i++)
            {
                int itemID = items[i];
                int drawCD = cdList[i];
                if (i >= m_mySelectList.Count)
                {
                    break;
                }
                OnlineAwardItemWrapper mc = m_mySelectList[i];
                mc.setAward(itemID, drawCD);
                // Kept so updateAwardState can compare the slot's position with the server's draw
                // count.
                mc.m_curDrawIndex = i;
                m_MyGrid.activeItemAt(i);
            }
            m_ScrollWrapper.scrollToTop(true);
        }
        public void updateAwardState()
        {
            // Left time of CD entry 1002, or 0 when the player has no such entry.
            ClientCDInfo cd = AppCC.instance.myPlayerController.getCDInfo(1002);
            int countDown = 0;
            if (cd != null)
            {
                countDown = cd.lefttime;
            }
            MessageCreateOnlineAwardNotify msg = AppCC.instance.mailController.getOnlineAward();
            DayOnlineAwardConfigData data = CDMC.instance.getData(205, msg.current_day) as DayOnlineAwardConfigData;
            if (data == null)
            {
                return;
            }
            const int cantReceived = 0;
            const int countDonwing = 1;
            const int hasReceived = 2;
            foreach (OnlineAwardItemWrapper mc in m_mySelectList)
            {
                // Slots that setAward did not activate are skipped.
                if (!mc.visible)
                {
                    continue;
                }
                // Example: draw_count 2 and countDown 0 give slots 0 and 1 state 2, slot 2 state 1
                // and the rest state 0; with countDown above 0, slot 2 stays at 0.
                int index = mc.m_curDrawIndex;
                int state = cantReceived;
                if (index < msg.draw_count)
                {
                    state = hasReceived;
                }
                else if (index == msg.draw_count && countDown == 0)
                {
                    state = countDonwing;
                }

                mc.setState(state, msg.draw_count, countDown);
            }
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("award"))
            {
                ApplicationFacade.getInstance().SendNotification("DRAW_ONLINE_AWARD_DO");
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

    }
}
