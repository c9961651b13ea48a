/*
 * A pager with previous, first, next and last buttons around a page label. The wrapper registers
 * itself as the listener of all four buttons. A click changes the page through setPageIndex, which
 * clamps the index, updates the label and enables or disables the buttons at either end. Every
 * ITwoPageEventListener then gets onPageChange with the new page. Both bounds start at zero until
 * setValueRange sets them.
 */
using System;
using UnityEngine;

namespace CyviDor
{
    public class  TwoBtnPageWrapper : UIEventWrapper<ITwoPageEventListener>, IUIButtonWrapperEventListener
    {
        public UILabelWrapper m_pageTxt;
        public UIImageButtonWrapper m_leftBtn;
        public UIImageButtonWrapper m_leftMaxBtn;
        public UIImageButtonWrapper m_rightBtn;
        public UIImageButtonWrapper m_rightMaxBtn;
        public UISpriteWrapper m_bgSp;
        protected int m_curPageIndex = 0;
        protected int m_maxPageIndex = 0;
        protected int m_minPageIndex = 0;
        /// <summary>
        /// A prefix joined in front of the page number in the label text.
        /// </summary>
        public string combinStr =  string.Empty;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_pageTxt, false, destroy, true);
            m_pageTxt = null;
            UIWrapperHelper.instance.dispose(m_leftBtn, false, destroy, true);
            m_leftBtn = null;
            UIWrapperHelper.instance.dispose(m_leftMaxBtn, false, destroy, true);
            m_leftMaxBtn = null;
            UIWrapperHelper.instance.dispose(m_rightBtn, false, destroy, true);
            m_rightBtn = null;
            UIWrapperHelper.instance.dispose(m_rightMaxBtn, false, destroy, true);
            m_rightMaxBtn = null;
            UIWrapperHelper.instance.dispose(m_bgSp, false, destroy, true);
            m_bgSp = null;
        }

        public void setCombinStr(string str)
        {
            combinStr = str;
        }

        public int curPage
        {
            get {return m_curPageIndex;}
        }

        public int maxPage
        {
            get {return m_maxPageIndex;}
        }

        public int minPage
        {
            get {return m_minPageIndex;}
        }

        /// <summary>
        /// Clamps the index into [min, max]: with a range of 1..5, 7 becomes 5 and 0 becomes 1. At
        /// the minimum both left buttons are disabled and at the maximum both right buttons are;
        /// when min equals max, all four are off.
        /// </summary>
        public void setPageIndex(int index)
        {
            if(index > m_maxPageIndex)
            {
                index = m_maxPageIndex;
            }
            else if(index < m_minPageIndex)
            {
                index = m_minPageIndex;
            }
            m_curPageIndex = index;
            // The label shows the clamped index, not the one requested.
            m_pageTxt.text = StringUtils.combine(combinStr, index.ToString());
            if (m_curPageIndex == m_minPageIndex)
            {
                m_leftBtn.isEnabled = false;
                m_leftMaxBtn.isEnabled = false;
            }
            else
            {
                m_leftBtn.isEnabled = true;
                m_leftMaxBtn.isEnabled = true;
            }
            if (m_curPageIndex == m_maxPageIndex)
            {
                m_rightBtn.isEnabled = false;
                m_rightMaxBtn.isEnabled = false;
            }
            else
            {
                m_rightBtn.isEnabled = true;
                m_rightMaxBtn.isEnabled = true;
            }
        }

        public void setValueRange(int min, int max)
        {
            m_maxPageIndex = max;
            m_minPageIndex = min;
            // Setting a range always resets the page to the range's minimum.
            setPageIndex(min);
        }

        override protected void onInitWrapperCreate()
        {
            base.onInitWrapperCreate();
            // All four buttons must be assigned by now, since each gets this wrapper as a
            // listener.
            m_leftBtn.addListener(this);
            m_leftMaxBtn.addListener(this);
            m_rightBtn.addListener(this);
            m_rightMaxBtn.addListener(this);
        }


        /// <summary>
        /// The four notifiers make the same call, and each reports the current page as already
        /// updated.
        /// </summary>
        private void notifyLeftClick(ITwoPageEventListener listener)
        {
            listener.onPageChange(m_curPageIndex, this);
        }

        private void notifyLeftMaxClick(ITwoPageEventListener listener)
        {
            listener.onPageChange(m_curPageIndex, this);
        }
        private void notifyRightClick(ITwoPageEventListener listener)
        {
            listener.onPageChange(m_curPageIndex, this);
        }

        private void notifyRightMaxClick(ITwoPageEventListener listener)
        {
            listener.onPageChange(m_curPageIndex, this);
        }
        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            // The page is set before listeners are told, so they see the new curPage. A step past
            // either end is clamped and still notifies listeners, with an unchanged page.
            if (wrapper.Equals(m_leftBtn))
            {
                int newIndex = m_curPageIndex - 1;
                setPageIndex(newIndex);
                iterateListener(notifyLeftClick);
            }
            else if (wrapper.Equals(m_leftMaxBtn))
            {
                int newIndex = m_minPageIndex;
                setPageIndex(newIndex);
                iterateListener(notifyLeftMaxClick);
            }
            else if (wrapper.Equals(m_rightBtn))
            {
                int newIndex = m_curPageIndex + 1;
                setPageIndex(newIndex);
                iterateListener(notifyRightClick);
            }
            else if (wrapper.Equals(m_rightMaxBtn))
            {
                int newIndex = m_maxPageIndex;
                setPageIndex(newIndex);
                iterateListener(notifyRightMaxClick);
            }
        }
		
		/// <summary>
		/// Double clicks and presses are ignored.
		/// </summary>
		public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper){}

		public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed){}
    }
}
