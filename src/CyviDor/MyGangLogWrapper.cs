/*
 * Scrolling list of gang log entries that reuses pooled rows. setDetails scrolls to the top,
 * clears the grid and sends GET_GANG_LOG_DO. setLog fills rows from a GangMemberLog list, reusing
 * the GangLogItemWrapper instances kept in m_mySelectList and creating grid items only when the
 * pool is too short. Each row's m_btnFun reports clicks back to this wrapper, and a click on an
 * "assit" button forwards its character id as AGREE_JOIN_CARGO_APPLY_DO.
 */
using System.Collections.Generic;
using com.bridano.v2.gang;

namespace CyviDor
{
    public class MyGangLogWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        public UIScrollItemGridWrapper m_MyGrid;

        public UIScrollViewWrapper m_ScrollWrapper;

        /// <summary>
        /// Row pool in creation order. Index n holds the wrapper for the n-th shown entry, and the
        /// pool only grows.
        /// </summary>
        protected List<GangLogItemWrapper> m_mySelectList;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_mySelectList, false, destroy, true);
            m_mySelectList = null;

            UIWrapperHelper.instance.dispose(m_MyGrid, false, destroy, true);
            m_MyGrid = null;

            UIWrapperHelper.instance.dispose(m_ScrollWrapper, false, destroy, true);
            m_ScrollWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            // The pool is created here, so setLog must not run before onInitWrapper.
            m_mySelectList = new List<GangLogItemWrapper>();
        }

        #region IUIButtonWrapperEventListener Members

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.buttonKey.Equals("assit"))
            {
                // The row's param is read as an int character id; a param of any other type makes
                // the cast throw InvalidCastException.
                int charid = (int)wrapper.getParam();

                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.AGREE_JOIN_CARGO_APPLY_DO, charid);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        #endregion

        public void reset()
        {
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

            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.GET_GANG_LOG_DO);
        }

        public void setLog(List<GangMemberLog> logList)
        {
            resetScroll();

            int showCount = 0;
            int count = logList.Count;

            for (int i = 0; i < count; ++i)
            {
                // An entry is skipped when it is non-null, of type GangLogType_NewRecord and has
                // ranktype 1. Skipped entries take no row and no stripe slot.
                if (logList[i] != null && logList[i].type == kGangLogType.GangLogType_NewRecord && logList[i].ranktype == 1)
                {
                    continue;
                }
                GangLogItemWrapper wrapper = null;
                UnityEngine.GameObject item;
                // The listener is attached only when a row is first created, so a reused row is
                // never registered twice.
                if (showCount >= m_mySelectList.Count)
                {
                    item = m_MyGrid.createItem();
                    wrapper = item.GetComponent<GangLogItemWrapper>();
                    wrapper.m_btnFun.addListener(this);
                    m_mySelectList.Add(wrapper);
                }
                else
                {
                    wrapper = m_mySelectList[showCount];
                }

                // Stripes follow the shown index, not i. For example, if entry 1 of three is
                // skipped, entries 0 and 2 get create-hengA and create-hengB.
                if(showCount % 2 == 0)
                {
                    wrapper.m_bgSp.spriteName = "create-hengA";
                }
                else
                {
                    wrapper.m_bgSp.spriteName = "create-hengB";
                }

                // Only grid items up to showCount are activated. resetScroll ran deactiveItems at
                // the start, before any activation.
                m_MyGrid.activeItemAt(showCount);

                wrapper.setDetails(logList[i]);

                showCount++;
            }
        }
    }
}
