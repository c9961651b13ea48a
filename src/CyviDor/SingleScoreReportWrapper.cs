/*
 * Shows a scrolling list of single-score match records in a grid. setLevelAward fills the list,
 * newest first, by reusing item wrappers it has already created and asking the grid for new items
 * only when it runs out. resetScroll scrolls back to the top and deactivates all grid items, so
 * only the entries of the latest call become active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Interfaces;
using com.bridano.v2.character;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    class SingleScoreReportWrapper : UIWrapper, IUIButtonWrapperEventListener
    {
        #region UI声明
        public UIImageButtonWrapper m_btnClose;

        public UIScrollItemGridWrapper m_MyGrid;

        public UIScrollViewWrapper m_ScrollWrapper;

        /// <summary>
        /// Pool of item wrappers that grows with the longest list shown so far. It is created empty
        /// in onInitWrapper.
        /// </summary>
        protected List<PkScoreReportItemWrapper> m_mySelectList;

        #endregion

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_btnClose, false, destroy, true);
            this.m_btnClose = null;

            UIWrapperHelper.instance.dispose(this.m_mySelectList, false, destroy, true);
            this.m_mySelectList = null;

            UIWrapperHelper.instance.dispose(this.m_MyGrid, false, destroy, true);
            this.m_MyGrid = null;

            UIWrapperHelper.instance.dispose(this.m_ScrollWrapper, false, destroy, true);
            this.m_ScrollWrapper = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            this.m_mySelectList = new List<PkScoreReportItemWrapper>();
            
        }

        public void resetScroll()
        {
            this.m_ScrollWrapper.scrollToTop();
            this.m_MyGrid.deactiveItems();
        }

        public void reset()
        {
            this.resetScroll();
        }

        /// <summary>
        /// Walks the list from last to first, so the final record takes grid slot 0. With 3 records
        /// and 1 pooled wrapper, slot 0 reuses it and slots 1 and 2 create new grid items.
        /// </summary>
        public void setLevelAward(List<ClientSinglePKScoreSingleMatchInfo> list)
        {
            this.resetScroll();

            int count = 0;

            for (int i = list.Count - 1; i >= 0; i--)
            {
                ClientSinglePKScoreSingleMatchInfo vo = list[i];

                PkScoreReportItemWrapper wrapper = null;

                GameObject go = null;

                if (count >= this.m_mySelectList.Count)
                {
                    go = this.m_MyGrid.createItem();

                    wrapper = go.GetComponent<PkScoreReportItemWrapper>();

                    this.m_mySelectList.Add(wrapper);

                }
                else
                {
                    wrapper = this.m_mySelectList[count];
                }

                wrapper.setSingleDetails(vo);

                // Items were deactivated by resetScroll, so each slot that gets data must be
                // activated again here.
                this.m_MyGrid.activeItemAt(count);

                count++;

            }

        }


        #region IUIButtonWrapperEventListener 成员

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
